using Avalonia.Threading;
using NLog;
using Polymarket.Engine;
using GalmeLia.App.Audio;
using GalmeLia.App.Logging;
using GalmeLia.Engine;
using GalmeLia.Engine.Actions;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Automation;

/// <summary>
/// The trading engine of the session: started with the stock the user logged in to, stopped with
/// the session. The bot windows start and stop tasks through it and follow <see cref="Changed"/>.
/// </summary>
public interface IAutomationService
{
    /// <summary>The running engine, or null before a session started it (or when it could not start).</summary>
    EngineHost? Host { get; }

    /// <summary>Every status the engine went through in this session.</summary>
    EngineJournal Journal { get; }

    /// <summary>Raised (on any thread) when a task, worker, executor or order changed.</summary>
    event Action? Changed;

    Task StartAsync(IStock stock, StockType stockType, StockMarketManager markets);

    Task StopAsync();

    /// <summary>Starts a task; null when no engine runs or the task could not start.</summary>
    Task<EngineTask?> StartTaskAsync(EngineTaskSetting setting);

    Task StopTaskAsync(long taskId);
}

public sealed class AutomationService : IAutomationService
{
    private readonly AppEngineScores _scores;
    private readonly ISoundService _sounds;
    private readonly ILogger _logger;
    /// <summary>
    /// Start and stop run one at a time, so two hosts never overlap.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);

    public AutomationService(AppEngineScores scores, ISoundService sounds, ILogger logger)
    {
        _scores = scores;
        _sounds = sounds;
        _logger = logger;
    }

    public EngineHost? Host { get; private set; }

    public EngineJournal Journal { get; private set; } = new();

    public event Action? Changed;

    public async Task StartAsync(IStock stock, StockType stockType, StockMarketManager markets)
    {
        await _gate.WaitAsync();
        try
        {
            // The previous host is disposed first, so a start that fails leaves no engine running.
            await StopHostAsync();
            if (stock.Account?.Address is null)
            {
                _logger.Warn($"[AUT][StartAsync] {stockType} has no account; the engine stays off");
                return;
            }

            // Each session gets a new journal. It is replaced before the host is built, so the
            // ChangeJournal records into it.
            Journal = new EngineJournal();
            var runtime = EngineRuntime.CreateSystem(markets) with { Scores = _scores };
            var catalog = PolymarketEngine.Register(EngineCatalog.CreateDefault());
            var host = new EngineHost(stock, stockType, new AppEngineStore(), new ChangeJournal(Journal, Raise),
                new AppEngineNotifier(_sounds, _logger, Raise), CurrencyOf(stockType), new NLogStockLogger(_logger), runtime, catalog);
            // Host is published only after RestoreAsync succeeds; if restore throws, Host stays
            // null.
            await host.RestoreAsync();
            Host = host;
            _logger.Info($"[AUT][StartAsync] engine started on {stockType}");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"[AUT][StartAsync] engine could not start on {stockType}");
        }
        finally
        {
            _gate.Release();
        }

        // Raised after the gate is released, on every path, including no account and failure, so
        // listeners re-read Host.
        Raise();
    }

    public async Task StopAsync()
    {
        await _gate.WaitAsync();
        try
        {
            await StopHostAsync();
        }
        finally
        {
            _gate.Release();
        }

        Raise();
    }

    public async Task<EngineTask?> StartTaskAsync(EngineTaskSetting setting)
    {
        // Host is read once into a local, because StopAsync may set it to null at any time.
        if (Host is not { } host) return null;
        try
        {
            var task = await host.StartAsync(setting);
            _logger.Info($"[AUT][StartTaskAsync] task {task.Id} ({setting.GetType().Name}) started");
            return task;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"[AUT][StartTaskAsync] {setting.GetType().Name} could not start");
            return null;
        }
        finally
        {
            // Raised even when the start failed, so the windows refresh either way.
            Raise();
        }
    }

    public async Task StopTaskAsync(long taskId)
    {
        if (Host is not { } host) return;
        await host.StopTaskAsync(taskId);
        Raise();
    }

    private async Task StopHostAsync()
    {
        // Host is cleared before disposal, so readers never get a host that is shutting down. A
        // failed dispose is logged and swallowed, so a new start can still follow.
        var host = Host;
        Host = null;
        if (host is null) return;
        try
        {
            await host.DisposeAsync();
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "[AUT][StopAsync] engine did not stop cleanly");
        }
    }

    /// <summary>
    /// Runs on the caller's thread, which for engine callbacks is the engine's thread.
    /// </summary>
    private void Raise() => Changed?.Invoke();

    /// <summary>The bet currency of a venue; Polymarket has the engine's own preset.</summary>
    private static Currency CurrencyOf(StockType stockType) => stockType switch
    {
        StockType.Betfair => new Currency("GBP", "£", 1m),
        StockType.Polymarket => Currency.Polymarket,
        _ => new Currency("USDC", "$", 1m),
    };

    /// <summary>Keeps the journal and tells the app that something changed.</summary>
    private sealed class ChangeJournal(EngineJournal journal, Action changed) : IEngineJournal
    {
        public void RecordWorker(EngineWorker worker, EngineWorkerStatus status)
        {
            journal.RecordWorker(worker, status);
            // Every status the journal records raises Changed, so each one triggers a refresh.
            changed();
        }

        public void RecordMarket(EngineWorker worker, EngineMarketStatus status)
        {
            journal.RecordMarket(worker, status);
            changed();
        }

        public void RecordExecutor(EngineExecutor executor, EngineExecutorStatus status)
        {
            journal.RecordExecutor(executor, status);
            changed();
        }

        public void RecordOrder(EngineExecutor executor, EngineOrder order, EngineOrderStatus status)
        {
            journal.RecordOrder(executor, order, status);
            changed();
        }

        public void RecordReconciled(EngineExecutor executor, EngineOrder order)
        {
            journal.RecordReconciled(executor, order);
            changed();
        }
    }

    /// <summary>Announces the engine's orders with the app's sounds and log.</summary>
    private sealed class AppEngineNotifier(ISoundService sounds, ILogger logger, Action changed) : IEngineNotifier
    {
        public void OrderPlaced(EngineExecutor executor, EngineOrder order)
        {
            logger.Info($"[AUT][OrderPlaced] executor {executor.Id}: order {order.Id} placed");
            // Only the sound is posted to the UI thread; the log entry and Changed run on the
            // engine's thread.
            Dispatcher.UIThread.Post(() => sounds.Play(AppSound.OrderPlaced));
            changed();
        }

        public void OrderRejected(EngineExecutor executor, EngineOrder order, string reason)
        {
            logger.Warn($"[AUT][OrderRejected] executor {executor.Id}: order {order.Id} rejected: {reason}");
            Dispatcher.UIThread.Post(() => sounds.Play(AppSound.OrderFailed));
            changed();
        }
    }
}
