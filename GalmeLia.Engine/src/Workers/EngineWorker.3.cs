/*
 * Builds and runs per-market trading workers. A factory creates each worker through the catalog,
 * either fresh (inserting a row to get its Id) or from a stored row (scope JSON, status,
 * executors, settings). In both cases it registers the worker in the task's Workers by market id.
 * Listener callbacks only post market, price and order updates to queues, and Start launches four
 * loops that drain them, call overridable hooks and wake a process loop that runs ProcessAsync.
 * Status changes go through SetStatus, which journals and saves. A finished status starts
 * FinishAsync, which closes executors, notifies the task and disposes the worker.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Prices;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Tasks;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// Shared services handed to every worker built by the factory; the worker also uses them to
/// assemble its executor context.
/// </summary>
public sealed record EngineWorkerContext(
    IEngineStore Store,
    IEngineJournal Journal,
    IEngineNotifier Notifier,
    EngineExecutorFactory Executors,
    Currency Currency,
    ILogger Logger,
    EngineRuntime Runtime
);

public sealed class EngineWorkerFactory(EngineWorkerContext context, Catalog.EngineCatalog catalog)
{
    readonly EngineWorkerContext _context = context;
    readonly Catalog.EngineCatalog _catalog = catalog;

    /// <summary>
    /// Sets the instrument before mapping so the stored row includes it. The store returns the new
    /// Id, and the worker then replaces any worker already registered under the same market id.
    /// </summary>
    internal async Task<EngineWorker> CreateAsync(EngineTask task, EngineRunnerScope scope, long instrumentId, CancellationToken ct)
    {
        var worker = Build(task, scope);

        worker.InstrumentId = instrumentId;
        // The mapping is taken before Id is assigned, so the inserted row does not carry the Id
        // the store returns.
        var stored = StorageMapping.ToStored(worker);

        worker.Id = await _context.Store.AddWorkerAsync(stored, ct).ConfigureAwait(false);
        task.Workers[worker.MarketId] = worker;

        return worker;
    }

    /// <summary>
    /// Rebuilds a worker from its stored row. A scope that deserializes to null throws, so no
    /// worker is created or registered for that row.
    /// </summary>
    internal async Task<EngineWorker> RestoreAsync(EngineTask task, StoredWorker row, CancellationToken ct)
    {
        var scope = System.Text.Json.JsonSerializer.Deserialize(
            row.Scope, EngineJsonContext.Default.EngineRunnerScope
        ) ?? throw new InvalidOperationException($"Worker {row.Id} has no scope");

        var worker = Build(task, scope);

        worker.Id = row.Id;
        worker.InstrumentId = row.MarketRowId;
        worker.Status = row.Status;
        worker.Reason = row.Reason;
        worker.Pnl = row.Pnl;
        worker.ClosedAt = row.ClosedAt;

        // Registered before executors are restored, so the task can already find the worker by
        // market id while restoration continues.
        task.Workers[worker.MarketId] = worker;

        var executors = await _context.Store.LoadExecutorsAsync(row.Id, ct).ConfigureAwait(false);

        foreach (var stored in executors)
        {
            _context.Executors.Restore(worker, stored);
        }

        // Runs after every stored executor for this row has been passed to Restore.
        worker.RestoreSetting(row.Setting);

        return worker;
    }

    /// <summary>
    /// The catalog chooses and constructs the concrete worker type for the task and scope.
    /// </summary>
    private EngineWorker Build(EngineTask task, EngineRunnerScope scope)
    {
        return _catalog.Build(task, scope, _context);
    }
}

/// <summary>
/// Per-market worker whose four loops share the Executors dictionary, the book and PriceUpdate.
/// Status moves forward until a finished value, after which further SetStatus calls are ignored.
/// </summary>
public abstract class EngineWorker : IMarketListener, IDisposable
{
    readonly EngineQueue<StockMarket> _marketChannel;
    readonly EngineQueue<StockPriceUpdate> _priceChannel;
    readonly EngineQueue<StockOrderUpdate> _orderChannel;
    /// <summary>
    /// Payload is ignored; only a pending signal matters, and the process loop collapses all
    /// pending signals into one ProcessAsync call.
    /// </summary>
    readonly EngineQueue<byte> _processSignal;
    /// <summary>
    /// Book for this worker's runner only, maintained by ApplyBook.
    /// </summary>
    readonly StockBook _book = new();

    /// <summary>
    /// FinishAsync's task, kept so CancelAsync can wait for finishing to end; null until a finished
    /// status is set.
    /// </summary>
    Task? _finishing;
    /// <summary>
    /// Set by Halt; afterwards SetStatus does nothing and ProcessingDenied always returns true.
    /// </summary>
    bool _halted;

    public EngineMarketStatus MarketStatus { get; private set; } = EngineMarketStatus.Open;
    public EnginePrice PriceUpdate { get; } = new();
    /// <summary>
    /// Keyed by role and enumerated by several loops at the same time.
    /// </summary>
    public ConcurrentDictionary<EngineExecutorRole, EngineExecutor> Executors { get; } = [];

    protected EngineWorker(EngineTask task, EngineWorkerScope scope, EngineWorkerContext context)
    {
        TaskBase = task;
        Scope = scope;
        Context = context;
        Logger = context.Logger;

        MarketId = scope.MarketId;

        EngineActivity activity = context.Runtime.Activity;

        // All four queues are created with the runtime activity.
        _marketChannel = EngineQueue<StockMarket>.Latest(ChannelOption.MarketChannelOptions, activity);
        _priceChannel = EngineQueue<StockPriceUpdate>.Unbounded(ChannelOption.OrderChannelOptions, activity);
        _orderChannel = EngineQueue<StockOrderUpdate>.Unbounded(ChannelOption.OrderChannelOptions, activity);
        _processSignal = EngineQueue<byte>.Latest(ChannelOption.ProcessSignal, activity);

        WorkerTokenSource = new CancellationTokenSource();
        // Cancelled when either the task's token or this worker's own source is cancelled. Stop
        // therefore ends only this worker, while task cancellation ends all of the task's workers.
        TaskTokenSource = CancellationTokenSource.CreateLinkedTokenSource(task.TaskTokenSource.Token, WorkerTokenSource.Token);

        ExecutorContext = new EngineExecutorContext(
            context.Store,
            context.Journal,
            context.Notifier,
            new EngineOrderApi(task.Stock),
            context.Currency,
            context.Logger,
            TaskTokenSource.Token,
            context.Runtime
        );
    }

    public long Id { get; set; }
    public string MarketId { get; }
    public long InstrumentId { get; set; }

    public EngineTask TaskBase { get; }
    public EngineWorkerScope Scope { get; }

    public EngineWorkerStatus Status { get; internal set; }
    public EngineWorkerReason Reason { get; internal set; }

    public DateTime? LiveTime { get; private set; }
    public bool? InPlay { get; private set; }

    public decimal Pnl { get; set; }
    public DateTime? ClosedAt { get; set; }

    public EngineExecutorContext ExecutorContext { get; }

    protected EngineWorkerContext Context { get; }
    protected Microsoft.Extensions.Logging.ILogger Logger { get; }

    protected CancellationTokenSource WorkerTokenSource { get; }
    protected CancellationTokenSource TaskTokenSource { get; }

    protected bool IsInitialized { get; set; }

    /// <summary>
    /// For task 7, worker 42, called from SetMarketStatus, this yields "[7][42][SetMarketStatus]".
    /// </summary>
    protected string Tag([System.Runtime.CompilerServices.CallerMemberName] string method = "") =>
        $"[{TaskBase.Id}][{Id}][{method}]";

    public virtual string SerializeSetting() => string.Empty;

    public virtual void RestoreSetting(string json) { }

    /// <summary>
    /// ProcessingDenied returns true until IsInitialized is set, so overrides must set it or call
    /// this base.
    /// </summary>
    public virtual Task InitAsync()
    {
        IsInitialized = true;

        return Task.CompletedTask;
    }

    public abstract Task ProcessAsync(CancellationToken ct);

    public abstract string SerializeScope();

    /// <summary>
    /// Returns early on an unchanged status, so the journal and log record only transitions.
    /// </summary>
    public void SetMarketStatus(EngineMarketStatus status)
    {
        if (MarketStatus == status)
        {
            return;
        }

        MarketStatus = status;

        Context.Journal.RecordMarket(this, status);

        Logger.LogInformation(
            "{Tag} {Status}",
            Tag(),
            status
        );
    }

    /// <summary>
    /// The tag is supplied by the caller so the log names the original method. Once a finished
    /// status is stored, later calls return early, so no status overwrites it.
    /// </summary>
    public void SetStatus(EngineWorkerStatus status, EngineWorkerReason reason, string tag, string error = "")
    {
        if (_halted || Status == status || Status.IsFinished())
        {
            return;
        }

        Status = status;
        Reason = reason;

        Logger.LogInformation(
            "{Tag} {Status} {Reason} {Error}",
            tag,
            status,
            reason,
            error
        );

        Context.Journal.RecordWorker(this, status);
        SaveState();

        if (status.IsFinished())
        {
            // Entered before FinishAsync starts; FinishAsync's finally leaves, keeping the runtime
            // activity raised until finishing completes.
            Context.Runtime.Activity.Enter();

            _finishing = FinishAsync();
        }
    }

    /// <summary>
    /// If the worker already finished for another reason, this awaits that earlier finishing. When
    /// halted, SetStatus is ignored and this may return without waiting.
    /// </summary>
    public async Task CancelAsync()
    {
        SetStatus(EngineWorkerStatus.Cancelled, EngineWorkerReason.Manual, Tag());

        Task? finishing = _finishing;

        if (finishing is not null)
        {
            await finishing.ConfigureAwait(false);
        }
    }

    public void Wake()
    {
        _processSignal.Post(0);
    }

    /// <summary>
    /// Listener callbacks only enqueue, so the caller's thread does none of the processing.
    /// </summary>
    public void OnMarketUpdated(StockMarket market)
    {
        _marketChannel.Post(market);
    }

    public void OnPriceUpdated(StockPriceUpdate update)
    {
        _priceChannel.Post(update);
    }

    public void OnOrderUpdated(StockOrderUpdate order)
    {
        _orderChannel.Post(order);
    }

    /// <summary>
    /// Journals the current status, then starts the four loops without awaiting them. Each loop
    /// turns its own failures into a Failed status.
    /// </summary>
    public void Start()
    {
        Context.Journal.RecordWorker(this, Status);

        RunMarketLoopAsync(TaskTokenSource.Token);
        RunPriceLoopAsync(TaskTokenSource.Token);
        RunOrderLoopAsync(TaskTokenSource.Token);
        RunProcessLoopAsync(TaskTokenSource.Token);
    }

    /// <summary>
    /// Shuts executors down one at a time, then saves. Loops and tokens are left running.
    /// </summary>
    public async Task ShutdownAsync()
    {
        foreach (EngineExecutor executor in Executors.Values)
        {
            await executor.ShutdownAsync().ConfigureAwait(false);
        }

        SaveState();
    }

    public async Task ReconcileExecutorsAsync(CancellationToken ct)
    {
        foreach (EngineExecutor executor in Executors.Values)
        {
            await executor.ReconcileAsync(ct).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Denies when halted, uninitialised, finished or suspended. A closed price status also
    /// completes the worker with MarketClosed before denying.
    /// </summary>
    public bool ProcessingDenied()
    {
        if (_halted || !IsInitialized || Status.IsFinished() || PriceUpdate.Status.IsSuspended())
        {
            return true;
        }

        if (PriceUpdate.Status.IsClosed())
        {
            SetStatus(EngineWorkerStatus.Completed, EngineWorkerReason.MarketClosed, Tag());

            return true;
        }

        return false;
    }

    /// <summary>
    /// Stop runs first, so the queues complete and the worker token is cancelled before both
    /// sources are disposed.
    /// </summary>
    public void Dispose()
    {
        Stop();

        WorkerTokenSource.Dispose();
        TaskTokenSource.Dispose();

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Each executor is woken right after starting so it processes once immediately.
    /// </summary>
    internal void StartExecutors()
    {
        foreach (EngineExecutor executor in Executors.Values)
        {
            executor.Start();
            executor.Wake();
        }
    }

    /// <summary>
    /// The flag is set first so status changes raised during shutdown are ignored. FinishAsync is
    /// not run.
    /// </summary>
    internal void Halt()
    {
        _halted = true;

        foreach (EngineExecutor executor in Executors.Values)
        {
            executor.Halt();
        }

        Stop();
    }

    protected virtual Task<bool> ProcessMarketUpdatedAsync(StockMarket market, CancellationToken ct) => Task.FromResult(true);

    protected virtual Task<bool> ProcessPriceUpdatedAsync(StockPriceUpdate update, CancellationToken ct) => Task.FromResult(true);

    protected virtual Task<bool> ProcessOrderUpdatedAsync(StockOrderUpdate order, CancellationToken ct) => Task.FromResult(true);

    /// <summary>
    /// A snapshot clears the book, and only levels for runnerId are applied. If neither happens, it
    /// returns false without touching PriceUpdate. For example, a non-snapshot update with levels
    /// for runners A and B, called with A, sets one level and continues.
    /// </summary>
    protected bool ApplyBook(StockPriceUpdate update, string runnerId)
    {
        bool changed = false;

        if (update.IsSnapshot)
        {
            _book.Clear();
            changed = true;
        }

        foreach (StockPriceLevel level in update.Levels)
        {
            if (!string.Equals(level.RunnerId, runnerId, StringComparison.Ordinal))
            {
                continue;
            }

            _book.Set(level.Side, level.Price, level.Size);
            changed = true;
        }

        if (!changed)
        {
            return false;
        }

        StockLastTrade? trade = update.LastTrade;

        // Uses the last trade only when it belongs to this runner; otherwise the previous Ltp
        // carries over.
        decimal ltp = trade is not null && string.Equals(trade.RunnerId, runnerId, StringComparison.Ordinal)
            ? trade.Price
            : PriceUpdate.Ltp;

        // Executors are notified only when PriceUpdate.Update returns true.
        if (!PriceUpdate.Update(_book, ltp))
        {
            return false;
        }

        foreach (EngineExecutor executor in Executors.Values)
        {
            executor.OnMarket(PriceUpdate);
        }

        return true;
    }

    /// <summary>
    /// Store errors are logged and swallowed, so a storage failure never interrupts a status change
    /// or finishing.
    /// </summary>
    protected void SaveState()
    {
        try
        {
            Context.Store.SaveWorker(StorageMapping.ToStored(this));
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} worker could not be stored", Tag());
        }
    }

    /// <summary>
    /// Sets and saves ClosedAt first, then closes executors with the worker token. A close failure
    /// is logged and the remaining executors are still closed. Finally it notifies the task and
    /// disposes.
    /// </summary>
    private async Task FinishAsync()
    {
        try
        {
            ClosedAt = Context.Runtime.UtcNow;

            SaveState();

            foreach (EngineExecutor executor in Executors.Values)
            {
                try
                {
                    await executor.CloseAsync(WorkerTokenSource.Token).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(ex, "{Tag} executor {ExecutorId} did not close cleanly", Tag(), executor.Id);
                }
            }

            TaskBase.OnWorkerFinished(this);

            Dispose();
        }
        finally
        {
            Context.Runtime.Activity.Leave();
        }
    }

    /// <summary>
    /// Completing the queues ends each loop once its reader is drained; cancelling the worker token
    /// also cancels the linked token the loops wait on.
    /// </summary>
    private void Stop()
    {
        _marketChannel.Complete();
        _priceChannel.Complete();
        _orderChannel.Complete();
        _processSignal.Complete();

        if (!WorkerTokenSource.IsCancellationRequested)
        {
            WorkerTokenSource.Cancel();
        }
    }

    async Task RunMarketLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _marketChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                while (_marketChannel.Reader.TryRead(out StockMarket? market))
                {
                    try
                    {
                        // LiveTime is set only on a false-to-true change. The first update while
                        // InPlay is still null records no LiveTime, even if the market is already
                        // in play.
                        if (InPlay is false && market.InPlay)
                        {
                            LiveTime = Context.Runtime.UtcNow;
                        }

                        InPlay = market.InPlay;
                        EngineMarketStatus status = market.State.ToStatus(market.InPlay);

                        SetMarketStatus(status);

                        // A missing bet delay is passed as 0.
                        if (PriceUpdate.Update(status, market.BetDelaySeconds ?? 0))
                        {
                            foreach (EngineExecutor executor in Executors.Values)
                            {
                                executor.OnMarket(PriceUpdate);
                            }
                        }

                        // A closed market completes the worker and leaves the loop. The inner
                        // finally still calls Done, and the outer finally closes the queue.
                        if (market.State == StockMarketState.Closed)
                        {
                            SetStatus(EngineWorkerStatus.Completed, EngineWorkerReason.MarketClosed, Tag());

                            return;
                        }

                        if (await ProcessMarketUpdatedAsync(market, ct).ConfigureAwait(false))
                        {
                            Wake();
                        }
                    }
                    finally
                    {
                        // Runs for every item read, even when handling throws.
                        _marketChannel.Done();
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Any failure other than cancellation fails the whole worker.
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally
        {
            _marketChannel.Close();
        }
    }

    async Task RunPriceLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _priceChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                while (_priceChannel.Reader.TryRead(out StockPriceUpdate? priceUpdate))
                {
                    try
                    {
                        if (await ProcessPriceUpdatedAsync(priceUpdate, ct).ConfigureAwait(false))
                        {
                            Wake();
                        }
                    }
                    finally
                    {
                        _priceChannel.Done();
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally
        {
            _priceChannel.Close();
        }
    }

    async Task RunOrderLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _orderChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                while (_orderChannel.Reader.TryRead(out StockOrderUpdate? order))
                {
                    try
                    {
                        // Executors see each order update before the worker's own hook.
                        foreach (EngineExecutor executor in Executors.Values)
                        {
                            executor.OnOrderUpdate(order);
                        }

                        if (await ProcessOrderUpdatedAsync(order, ct).ConfigureAwait(false))
                        {
                            Wake();
                        }
                    }
                    finally
                    {
                        _orderChannel.Done();
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally
        {
            _orderChannel.Close();
        }
    }

    /// <summary>
    /// Three Wake calls before the loop resumes give taken = 3, one ProcessAsync call and Done(3).
    /// </summary>
    async Task RunProcessLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _processSignal.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                int taken = 0;

                while (_processSignal.Reader.TryRead(out _))
                {
                    taken++;
                }

                try
                {
                    await ProcessAsync(ct).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown so the outer handler ends the loop quietly; other
                    // ProcessAsync errors are logged, and the loop keeps waiting for signals.
                    throw;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "{Tag} process threw", Tag());
                }
                finally
                {
                    _processSignal.Done(taken);
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Reached only for failures outside ProcessAsync, such as in waiting or reading.
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally
        {
            _processSignal.Close();
        }
    }
}
