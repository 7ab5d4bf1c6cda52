/*
 * Hosts one engine bound to a single logged-in stock account. It builds the instrument manager,
 * market feed, worker factory and task factory from the supplied store, journal and notifier. It
 * also keeps a map of running tasks keyed by their stored id. Tasks enter the map through
 * StartAsync or RestoreAsync. Each tracked task's finished workers are released from their
 * instrument and feed watch, and a finished task is removed from the map. OpenWorkerAsync and
 * ResumeAsync wire a worker in the same order: init, subscribe to the instrument, start, watch the
 * market on the feed, then wake.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Actions;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using System.Collections.Concurrent;

namespace GalmeLia.Engine;

public sealed class EngineHost : IAsyncDisposable
{
    private readonly IStock _stock;
    private readonly StockType _stockType;
    private readonly string _account;
    private readonly IEngineStore _store;
    private readonly ILogger _logger;
    private readonly InstrumentManager _markets;
    private readonly MarketFeed _feed;
    private readonly EngineWorkerFactory _workers;
    private readonly EngineTaskFactory _tasks;
    private readonly ConcurrentDictionary<long, EngineTask> _running = new();

    public EngineHost(
        IStock stock,
        StockType stockType,
        IEngineStore store,
        IEngineJournal journal,
        IEngineNotifier notifier,
        Currency currency,
        ILogger logger,
        EngineRuntime? runtime = null,
        EngineCatalog? catalog = null)
    {
        _stock = stock;
        _stockType = stockType;
        // A missing account or address throws here, so the host cannot be built before login. This
        // address also limits which stored tasks RestoreAsync loads.
        _account = stock.Account?.Address ?? throw new InvalidOperationException("The engine needs a logged-in account");
        _store = store;
        _logger = logger;
        // A supplied runtime or catalog replaces the default for every component built below,
        // since they all receive these same instances.
        Runtime = runtime ?? EngineRuntime.CreateSystem(new StockMarketManager(stock, logger));
        Catalog = catalog ?? EngineCatalog.CreateDefault();
        _markets = new InstrumentManager(store, stockType, Runtime, logger);
        _feed = new MarketFeed(stock, _markets, Runtime, logger);
        _workers = new EngineWorkerFactory(new(store, new EngineActionRecorder(store, journal, Runtime, logger), notifier, new EngineExecutorFactory(store), currency, logger, Runtime), Catalog);
        _tasks = new EngineTaskFactory(new(stock, stockType, _account, store, logger, Runtime), Catalog);
    }

    public EngineRuntime Runtime { get; }

    public EngineCatalog Catalog { get; }

    /// <summary>
    /// Returns a snapshot copy, so callers can enumerate it while tasks are added or removed.
    /// </summary>
    public IReadOnlyCollection<EngineTask> Tasks => [.. _running.Values];
    #region ==== Commands ====
    public async Task<EngineTask> StartAsync(EngineTaskSetting setting, CancellationToken ct = default)
    {
        var task = _tasks.Create(setting);
        // The task is persisted first so its store-assigned id exists before Track keys the map by
        // it.
        task.Id = await _store.AddTaskAsync(task.ToStored(), ct).ConfigureAwait(false);
        Track(task);
        await task.LaunchAsync(this, ct).ConfigureAwait(false);
        return task;
    }

    public async Task RestoreAsync(CancellationToken ct = default)
    {
        var rows = await _store.LoadActiveTasksAsync(_stockType, _account, ct).ConfigureAwait(false);
        foreach (var row in rows)
        {
            EngineTask task;
            try
            {
                // If a task row fails to restore, that task is skipped along with all of its
                // workers.
                task = _tasks.Restore(row);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[Engine] Task {TaskId} could not be restored", row.Id);
                continue;
            }
            Track(task);
            var workerRows = await _store.LoadActiveWorkersAsync(task.Id, ct).ConfigureAwait(false);
            foreach (var workerRow in workerRows)
            {
                try
                {
                    // If one worker fails, it is logged and skipped, and its sibling workers still
                    // resume.
                    var worker = await _workers.RestoreAsync(task, workerRow, ct).ConfigureAwait(false);
                    await ResumeAsync(worker, ct).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "[Engine] Worker {WorkerId} of task {TaskId} could not be restored", workerRow.Id, task.Id);
                }
            }
            // Settle runs after every worker row has been attempted, even when some failed or none
            // existed.
            task.Settle();
            _logger.LogInformation("[Engine] Task {TaskId} restored with {Workers} worker(s)", task.Id, task.Workers.Count);
        }
    }

    public async Task StopTaskAsync(long taskId)
    {
        // An unknown or already removed id is ignored.
        if (_running.TryGetValue(taskId, out var task)) await task.CancelAsync().ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync()
    {
        foreach (var task in _running.Values)
        {
            // Each task's workers are shut down one at a time before the task is halted. The feed
            // is disposed last.
            foreach (var worker in task.Workers.Values) await worker.ShutdownAsync().ConfigureAwait(false);
            task.Halt();
        }
        _running.Clear();
        _feed.Dispose();
    }
    #endregion
    #region ==== Wiring ====

    internal async Task<EngineWorker?> OpenWorkerAsync(EngineTask task, StockMarket market, EngineRunnerScope scope, CancellationToken ct)
    {
        var instrument = await _markets.GetAsync(market, ct).ConfigureAwait(false);
        // No worker is created when the market has no instrument.
        if (instrument is null) return null;
        var worker = await _workers.CreateAsync(task, scope, instrument.Id, ct).ConfigureAwait(false);
        await worker.InitAsync().ConfigureAwait(false);
        // The worker is subscribed before it starts. The closing Wake signals it once without
        // waiting for a feed update.
        _markets.Subscribe(instrument, worker);
        worker.Start();
        await _feed.WatchAsync(market, ct).ConfigureAwait(false);
        worker.Wake();
        return worker;
    }

    private async Task ResumeAsync(EngineWorker worker, CancellationToken ct)
    {
        var market = await Runtime.Markets.GetMarketAsync(worker.MarketId, ct).ConfigureAwait(false);
        // Executors are reconciled before the market check, so this also happens for workers that
        // are then marked Failed.
        await worker.ReconcileExecutorsAsync(ct).ConfigureAwait(false);
        // A market that is unknown or already Closed fails the worker with MarketClosed. A market
        // with no instrument fails it with Error. Neither path subscribes or starts the worker.
        if (market is null || market.State == StockMarketState.Closed)
        {
            worker.SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.MarketClosed, "[Resume]", "");
            return;
        }
        var instrument = await _markets.GetAsync(market, ct).ConfigureAwait(false);
        if (instrument is null)
        {
            worker.SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Error, "[Resume]", "");
            return;
        }
        await worker.InitAsync().ConfigureAwait(false);
        // Unlike OpenWorkerAsync, a resumed worker restarts its executors after init.
        worker.StartExecutors();
        _markets.Subscribe(instrument, worker);
        worker.Start();
        await _feed.WatchAsync(market, ct).ConfigureAwait(false);
        worker.Wake();
    }

    private void Track(EngineTask task)
    {
        // Assignment overwrites any task already held under the same id.
        _running[task.Id] = task;
        task.WorkerFinished += Release;
        task.Finished += Forget;
    }

    private void Release(EngineWorker worker)
    {
        // Runs through the task's WorkerFinished event and undoes the subscription and feed watch
        // made when the worker was wired.
        _markets.Release(worker.MarketId, worker);
        _feed.Unwatch(worker.MarketId);
    }

    private void Forget(EngineTask task)
    {
        // Both handlers are unhooked so a forgotten task no longer calls back into this host.
        task.WorkerFinished -= Release;
        task.Finished -= Forget;
        _running.TryRemove(task.Id, out _);
    }
    #endregion
}
