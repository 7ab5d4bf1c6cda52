using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Prices;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Tasks;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// A unit of work: it watches a market through the stock, forms an idea, and places and manages orders.
/// Every broker operation goes through the stock.
/// </summary>
/// <param name="task">The task that owns this worker.</param>
/// <param name="scope">Describes which market the worker tracks and how it is synchronized.</param>
/// <param name="context">The engine services it draws on.</param>
/// <remarks>Saves a snapshot of itself every time its status changes.</remarks>
public abstract class EngineWorker : IMarketListener, IDisposable
{
    /// <summary>
    /// Constructor to create a worker.
    /// </summary>
    /// <param name="task">Task that owns this worker.</param>
    /// <param name="scope">Describes which market the worker looks at and how it is synced.</param>
    /// <param name="context">Gives access to the engine and exchange services.</param>
    protected EngineWorker(EngineTask task, EngineWorkerScope scope, EngineWorkerContext context)
    {
        TaskBase = task;
        Scope = scope;
        Context = context;
        Logger = context.Logger;
        MarketId = scope.MarketId;

        var activity = context.Runtime.Activity;
        // Market snapshots go through a Latest queue, while prices, orders and scores each get an
        // unbounded one. Every queue reports to the runtime's activity tracker, and each handled
        // item is released with Done.
        _marketChannel = EngineQueue<StockMarket>.Latest(ChannelOption.MarketChannelOptions, activity);
        _priceChannel = EngineQueue<StockPriceUpdate>.Unbounded(ChannelOption.OrderChannelOptions, activity);
        _orderChannel = EngineQueue<StockOrder>.Unbounded(ChannelOption.OrderChannelOptions, activity);
        _scoreChannel = EngineQueue<EngineScore>.Unbounded(ChannelOption.OrderChannelOptions, activity);
        _processSignal = EngineQueue<byte>.Latest(ChannelOption.ProcessSignal, activity);

        WorkerTokenSource = new();
        // Cancelled when either the task's token or this worker's own source fires. Executors get
        // this linked token, so stopping either one cancels them too.
        TaskTokenSource = CancellationTokenSource.CreateLinkedTokenSource(task.TaskTokenSource.Token,
            WorkerTokenSource.Token);

        ExecutorContext = new(context.Store, context.Journal, context.Notifier,
            new EngineOrderApi(task.Stock, context.Runtime.Markets),
            context.Currency, context.Logger, TaskTokenSource.Token, context.Runtime);
    }

    /// <summary>Runs one pass of the strategy.</summary>
    public abstract Task ProcessAsync(CancellationToken ct);

    /// <summary>The scope as json, for storage.</summary>
    public abstract string SerializeScope();

    /// <summary>The last known status of the market.</summary>
    public EngineMarketStatus MarketStatus { get; private set; } = EngineMarketStatus.Open;

    /// <summary>The current prices of the market.</summary>
    public EnginePrice PriceUpdate { get; } = new();

    /// <summary>The worker id the store assigned.</summary>
    public long Id { get; set; }

    /// <summary>Is market this Worker is looking at.</summary>
    public string MarketId { get; }

    /// <summary>The stored market row this worker's scope places it on.</summary>
    public long InstrumentId { get; set; }

    /// <summary>Is task that own the worker.</summary>
    public EngineTask TaskBase { get; }

    /// <summary>Describes the market and how this worker syncs.</summary>
    public EngineWorkerScope Scope { get; }

    /// <summary>One executor per role, created by the strategy.</summary>
    public ConcurrentDictionary<EngineExecutorRole, EngineExecutor> Executors { get; } = new();

    /// <summary>Gives executors the market, the stock and the engine services.</summary>
    public EngineExecutorContext ExecutorContext { get; }

    /// <summary>Which step of the cycle the worker is on.</summary>
    public EngineWorkerStatus Status { get; internal set; }

    /// <summary>Why the worker ended, when it has.</summary>
    public EngineWorkerReason Reason { get; internal set; }

    /// <summary>When the market went in-play, by the engine's clock.</summary>
    public DateTime? LiveTime { get; private set; }

    /// <summary>Whether the market is in play; null until the first market update.</summary>
    public bool? InPlay { get; private set; }

    /// <summary>Profit or loss from worker task.</summary>
    public decimal Pnl { get; set; }

    /// <summary>When the worker finished.</summary>
    public DateTime? ClosedAt { get; set; }

    /// <summary>The engine services this worker draws on.</summary>
    protected EngineWorkerContext Context { get; }

    /// <summary>Writes to the log.</summary>
    protected ILogger Logger { get; }

    /// <summary>Cancelled when this worker stops.</summary>
    protected CancellationTokenSource WorkerTokenSource { get; }

    /// <summary>Cancelled when either the task or this worker stops.</summary>
    protected CancellationTokenSource TaskTokenSource { get; }

    /// <summary>Set once the worker has been prepared for its first run.</summary>
    protected bool IsInitialized { get; set; }

    /// <summary>The per-instance settings as json, empty when there are none.</summary>
    public virtual string SerializeSetting() { return string.Empty; }

    /// <summary>Restores the per-instance settings from their stored json, null falls back to the defaults.</summary>
    public virtual void RestoreSetting(string? json) { }

    /// <summary>Sets the market status, records it and logs it.</summary>
    public void SetMarketStatus(EngineMarketStatus status)
    {
        // Repeating the current status returns early, so the journal and the log get one entry per
        // real change.
        if (MarketStatus == status) return;
        MarketStatus = status;
        Context.Journal.RecordMarket(this, status);
        Logger.LogInformation("{Tag} {Status}", Tag(), status);
    }

    /// <summary>Records a new worker status.</summary>
    public void SetStatus(EngineWorkerStatus status, EngineWorkerReason reason, string tag, string error = "")
    {
        // Once the worker is halted or finished, its status is frozen. An unchanged status also
        // returns here, so a save happens only on a real change.
        lock (_statusLock)
        {
            if (_halted || Status == status || Status.IsFinished()) return;

            Status = status;
            Reason = reason;
        }

        Logger.LogInformation("{Tag} {Status} {Reason} {Error}", tag, status, reason, error);
        Context.Journal.RecordWorker(this, status);
        SaveState();

        // This runs at most once, because every later call returns at the finished check above.
        if (status.IsFinished())
        {
            // Entered before the finish starts and left in FinishAsync's finally, so the activity
            // count covers the whole close even if it throws.
            Context.Runtime.Activity.Enter();
            _finishing = FinishAsync();
        }
    }

    /// <summary>Forces the worker to end.</summary>
    public async Task CancelAsync()
    {
        SetStatus(EngineWorkerStatus.Cancelled, EngineWorkerReason.Manual, Tag(), string.Empty);
        // If the worker had already finished, SetStatus returned early and this awaits that
        // earlier finish. After Halt, SetStatus is ignored and this may be null.
        Task? finishing = _finishing;
        if (finishing != null) await finishing.ConfigureAwait(false);
    }

    /// <summary>Wakes the processing loop without new data — an order placed from a score or the dashboard must be sent now, not at the next market update.</summary>
    public void Wake()
    {
        // The value posted is ignored; the process loop only counts signals.
        _processSignal.Post(0);
    }

    /// <summary>Hands over a market update. Called by the engine.</summary>
    public void OnMarketUpdated(StockMarket market) => _marketChannel.Post(market);

    /// <summary>Hands over a live price update. Called by the engine.</summary>
    public void OnPriceUpdated(StockPriceUpdate update) => _priceChannel.Post(update);

    /// <summary>Hands over an order event. Called by the engine.</summary>
    public void OnOrderUpdated(StockOrder order) => _orderChannel.Post(order);

    /// <summary>Hands over a scored state update. Called by the engine.</summary>
    public void OnScoreUpdated(EngineScore score) => _scoreChannel.Post(score);

    /// <summary>Starts the worker's loops.</summary>
    public void Start()
    {
        // Recorded before the loops start, so the journal holds the starting status ahead of
        // anything they report.
        Context.Journal.RecordWorker(this, Status);
        // The loops are not awaited. Each one catches its own exceptions and turns a failure into
        // a Failed status.
        RunMarketLoopAsync(TaskTokenSource.Token);
        RunPriceLoopAsync(TaskTokenSource.Token);
        RunOrderLoopAsync(TaskTokenSource.Token);
        RunScoreLoopAsync(TaskTokenSource.Token);
        RunProcessLoopAsync(TaskTokenSource.Token);
    }

    /// <summary>Shuts down every executor and saves the worker.</summary>
    public async Task ShutdownAsync()
    {
        foreach (EngineExecutor executor in Executors.Values)
            await executor.ShutdownAsync().ConfigureAwait(false);

        SaveState();
    }

    /// <summary>Lets each executor restore what it missed while offline.</summary>
    public async Task ReconcileExecutorsAsync(CancellationToken cancellationToken)
    {
        foreach (EngineExecutor executor in Executors.Values)
            await executor.ReconcileAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>True when the worker should not act this pass, and ends it if the market is closed.</summary>
    public bool ProcessingDenied()
    {
        // A suspended market is skipped without a status change. A worker that has not been
        // initialized is always denied.
        if (_halted || !IsInitialized || Status.IsFinished() || PriceUpdate.Status.IsSuspended())
            return true;

        if (PriceUpdate.Status.IsClosed())
        {
            // This is safe on every later pass, since SetStatus ignores a worker that has already
            // finished.
            SetStatus(EngineWorkerStatus.Completed, EngineWorkerReason.MarketClosed, Tag(), string.Empty);
            return true;
        }

        return false;
    }

    /// <summary>Stops the worker and releases its token sources.</summary>
    public void Dispose()
    {
        // The queues are completed and the token cancelled before the sources are disposed, so the
        // loops see a cancel rather than a disposed token.
        Stop();
        WorkerTokenSource.Dispose();
        TaskTokenSource.Dispose();
        GC.SuppressFinalize(this);
    }

    /// <summary>Starts every executor, each with a Wake to pick up orders already placed.</summary>
    internal void StartExecutors()
    {
        foreach (var executor in Executors.Values)
        {
            executor.Start();
            executor.Wake();
        }
    }
    
    /// <summary>Stops placing orders abruptly, for a manual shutdown.</summary>
    internal void Halt()
    {
        // Set first, so any status change triggered by the executor halts or by Stop below is
        // already ignored.
        _halted = true;

        foreach (EngineExecutor executor in Executors.Values)
            executor.Halt();

        Stop();
    }

    /// <summary>Lets the subclass react to a market update; returns a Wake request.</summary>
    protected virtual Task<bool> ProcessMarketUpdatedAsync(StockMarket market, CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }
    
    /// <summary>Lets the subclass react to a live price update; returns a Wake request.</summary>
    protected virtual Task<bool> ProcessPriceUpdatedAsync(StockPriceUpdate update, CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }

    /// <summary>Lets the subclass react to an order event; returns a Wake request.</summary>
    protected virtual Task<bool> ProcessOrderUpdatedAsync(StockOrder order, CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }
    
    /// <summary>Lets the subclass react to a scored state; returns a Wake request.</summary>
    protected virtual Task<bool> ProcessScoreUpdatedAsync(EngineScore score, CancellationToken cancellationToken)
    {
        // By default a score does not trigger a pass, while market, price and order updates do.
        return Task.FromResult(false);
    }

    /// <summary>Applies the runner's book and the latest traded price for it to the prices and hands them to every executor. Gives back false when the book could not be applied, so nothing downstream prices stale numbers.</summary>
    protected bool ApplyBook(StockPriceUpdate update, string runnerId)
    {
        StockRunner? runner = Context.Runtime.Markets.GetMarket(MarketId)?.Runner(runnerId);
        if (runner is null) return false;

        // This starts from the last known price, and the last trade for this runner in the update
        // wins. For example, trades at 2.5 and then 2.6 give 2.6; with no trade for the runner the
        // old price stays.
        decimal ltp = PriceUpdate.Ltp;
        foreach (StockPublicTrade trade in update.PublicTrades)
            if (string.Equals(trade.RunnerId, runnerId, StringComparison.Ordinal)) ltp = trade.Price;

        // When the update fails, executors are not told, so they keep the previous prices.
        if (!PriceUpdate.Update(runner.Book, ltp)) return false;

        foreach (EngineExecutor executor in Executors.Values)
            executor.OnMarket(PriceUpdate);

        return true;
    }

    /// <summary>A save failure is logged and no rethrown since the engine keeps what it holds and the next change saves again, a disk hiccup must not halt the worker</summary>
    protected void SaveState()
    {
        try { Context.Store.SaveWorker(StorageMapping.ToStored(this)); }
        catch (Exception ex) { Logger.LogError(ex, "{Tag} worker could not be stored", Tag()); }
    }

    /// <summary>Saves the closing time, closes every executor and hands the worker back to its task.</summary>
    private async Task FinishAsync()
    {
        try
        {
            // The closing time is stored before the executors close, so it survives a failure or
            // crash during closing.
            ClosedAt = Context.Runtime.UtcNow;
            SaveState();

            foreach (EngineExecutor executor in Executors.Values)
            {
                // This uses the worker's own token rather than the linked one, so a task stop does
                // not cut closing short. One executor's failure is logged and the rest still
                // close.
                try { await executor.CloseAsync(WorkerTokenSource.Token).ConfigureAwait(false); }
                catch (Exception ex) { Logger.LogWarning(ex, "{Tag} executor {ExecutorId} did not close cleanly", Tag(), executor.Id); }
            }
            
            // The task is told before Dispose, which ends this worker's loops and releases its
            // tokens.
            TaskBase.OnWorkerFinished(this);
            Dispose();
        }
        finally { Context.Runtime.Activity.Leave(1); }
    }
    
    /// <summary>Completes every queue and cancels the worker's token.</summary>
    private void Stop()
    {
        _marketChannel.Complete();
        _priceChannel.Complete();
        _orderChannel.Complete();
        _scoreChannel.Complete();
        _processSignal.Complete();

        // Stop can run more than once, through Halt and then Dispose. Cancel throws on a disposed
        // source, while IsCancellationRequested does not.
        if (!WorkerTokenSource.IsCancellationRequested)
            WorkerTokenSource.Cancel();
    }

    /// <summary>Drains market updates, tracks the in-play state and market status, and ends the worker when the market closes.</summary>
    private async Task RunMarketLoopAsync(CancellationToken ct)
    {
        try
        {
            // Everything already buffered is drained before waiting again. The finally releases
            // each item with Done(1), even when its handler throws.
            while (await _marketChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
                while (_marketChannel.Reader.TryRead(out StockMarket? market))
                    try
                    {
                        // the go-in-play moment is observed here, the first update to say it, so it is the engine's own clock rather than a timestamp the venue sent.
                        if (InPlay is false && market.InPlay) LiveTime = Context.Runtime.UtcNow;
                        // A market already in play on the first update leaves LiveTime null,
                        // because the check above needs an earlier false.
                        InPlay = market.InPlay;

                        EngineMarketStatus status = market.State.ToStatus(market.InPlay);
                        SetMarketStatus(status);

                        // A missing bet delay counts as 0. Executors are told only when Update
                        // reports a change.
                        if (PriceUpdate.Update(status, market.BetDelay ?? 0))
                            foreach (var executor in Executors.Values)
                                executor.OnMarket(PriceUpdate);

                        // A closed market ends the worker before the subclass sees the update. The
                        // return ends this loop for good.
                        if (market.State == StockMarketState.Closed)
                        {
                            SetStatus(EngineWorkerStatus.Completed, EngineWorkerReason.MarketClosed, Tag());
                            return;
                        }

                        if (await ProcessMarketUpdatedAsync(market, ct).ConfigureAwait(false)) Wake();
                    }
                    finally { _marketChannel.Done(1); }
        }
        catch (OperationCanceledException) { /* stopping */ }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} failed", Tag());
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally { _marketChannel.Close(); }
    }

    /// <summary>Drains live prices and hands them to the subclass.</summary>
    private async Task RunPriceLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _priceChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
                while (_priceChannel.Reader.TryRead(out StockPriceUpdate? update))
                    try
                    {
                        if (await ProcessPriceUpdatedAsync(update, ct).ConfigureAwait(false)) Wake();
                    }
                    finally { _priceChannel.Done(1); }
        }
        catch (OperationCanceledException) { /* stopping */ }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} failed", Tag());
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally { _priceChannel.Close(); }
    }

    /// <summary>Drains order events into every executor and then hands them to the subclass.</summary>
    private async Task RunOrderLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _orderChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
                while (_orderChannel.Reader.TryRead(out StockOrder? order))
                    try
                    {
                        // Executors see the order event before the subclass does, so its pass
                        // reads their updated state.
                        foreach (var executor in Executors.Values)
                            executor.OnOrderUpdate(order);

                        if (await ProcessOrderUpdatedAsync(order, ct).ConfigureAwait(false)) Wake();
                    }
                    finally { _orderChannel.Done(1); }
        }
        catch (OperationCanceledException) { /* stopping */ }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} failed", Tag());
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally { _orderChannel.Close(); }
    }

    /// <summary>Drains scores and hands them to the subclass.</summary>
    private async Task RunScoreLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _scoreChannel.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
                while (_scoreChannel.Reader.TryRead(out EngineScore? score))
                    try
                    {
                        if (await ProcessScoreUpdatedAsync(score, ct).ConfigureAwait(false)) Wake();
                    }
                    finally { _scoreChannel.Done(1); }
        }
        catch (OperationCanceledException) { /* stopping */ }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} failed", Tag());
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally { _scoreChannel.Close(); }
    }

    /// <summary>Wakes on a Wake post and drains every waiting signal into one pass, so of a hundred prices that turned in the same tick there are not a hundred passes of the strategy.</summary>
    private async Task RunProcessLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _processSignal.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                // counted before the pass, so a signal posted during the pass is left for the next one — one more pass than is needed, and never a signal silently eaten.
                int taken = 0;
                while (_processSignal.Reader.TryRead(out _)) taken++;

                // A throwing pass is logged and the loop goes on, so one bad pass does not end the
                // worker. Only cancellation leaves the loop.
                try { await ProcessAsync(ct).ConfigureAwait(false); }
                catch (OperationCanceledException) { throw; }
                catch (Exception ex) { Logger.LogError(ex, "{Tag} process threw", Tag()); }
                finally { _processSignal.Done(taken); }
            }
        }
        catch (OperationCanceledException) { /* stopping */ }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} failed", Tag());
            SetStatus(EngineWorkerStatus.Failed, EngineWorkerReason.Exception, Tag(), ex.Message);
        }
        finally { _processSignal.Close(); }
    }

    /// <summary>Prefixes log lines with the task, worker and calling method.</summary>
    protected string Tag([CallerMemberName] string method = "") { return $"[{TaskBase.Id}][{Id}][{method}]"; }

    /// <summary>Prepares a worker for its first run.</summary>
    public virtual Task InitAsync()
    {
        // Overrides must set IsInitialized, or call this base method, or ProcessingDenied refuses
        // every pass.
        IsInitialized = true;
        return Task.CompletedTask;
    }
    private readonly EngineQueue<StockMarket> _marketChannel;
    private readonly EngineQueue<StockPriceUpdate> _priceChannel;
    private readonly EngineQueue<StockOrder> _orderChannel;
    private readonly EngineQueue<EngineScore> _scoreChannel;
    private readonly EngineQueue<byte> _processSignal;
    /// <summary>
    /// Set only when the status first becomes finished; CancelAsync awaits it.
    /// </summary>
    private Task? _finishing;

    /// <summary>Marked by Halt; every SetStatus after it is ignored, so the cancellations left in flight cannot overwrite the status it left.</summary>
    private bool _halted;

    /// <summary>Guards the check and change of the status in SetStatus.</summary>
    private readonly object _statusLock = new();
}
