/*
 * Base class for an executor that places and cancels exchange orders for one market, runner and
 * side, and rebuilds its state after a restart. Start launches two background loops. One drains
 * queued order updates, routes each to an order by bet id, saves if anything changed, then runs
 * ProcessAsync. The other merges wake signals and runs ProcessAsync. Both loops, CloseAsync,
 * ShutdownAsync and ReconcileAsync take the same one-slot semaphore, so subclass logic never
 * overlaps itself or reconciliation. Status changes go through SetStatus, which journals, saves
 * and wakes the worker, and stops accepting changes once a finished status is reached.
 */
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Prices;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using System.Runtime.CompilerServices;

namespace GalmeLia.Engine.Executors;

public abstract class EngineExecutor
{
    public EngineExecutorFill Fill { get; } = new();
    public List<EngineOrder> Orders { get; } = [];
    /// <summary>
    /// Ordinal map from exchange bet id to order. It is filled only through Index, so updates for
    /// orders never indexed are dropped by the order loop.
    /// </summary>
    private readonly Dictionary<string, EngineOrder> _byBetId = new(StringComparer.Ordinal);
    /// <summary>
    /// Unbounded queue of exchange order updates. Each drained batch is reported back through Done
    /// with the count taken.
    /// </summary>
    private readonly EngineQueue<StockOrderUpdate> _orderProcessor;
    internal EnginePrice PriceUpdate { get; } = new();
    /// <summary>
    /// Wake-signal queue; the process loop drains every pending signal per pass, so a burst of
    /// wakes leads to one ProcessAsync run.
    /// </summary>
    private readonly EngineQueue<byte> _processSignal;
    /// <summary>
    /// One-slot gate held around every state-changing pass; SemaphoreSlim is not reentrant, so code
    /// running under it must not wait on it again.
    /// </summary>
    private readonly SemaphoreSlim _processGate = new(1, 1);

    protected EngineExecutor(EngineWorker worker)
    {
        Worker = worker;
        Context = worker.ExecutorContext;
        Logger = Context.Logger;
        MinBetSize = Context.Currency.MinBetSize;
        CreatedAt = Context.Runtime.NowMilliseconds;
        _orderProcessor = EngineQueue<StockOrderUpdate>.Unbounded(
            ChannelOption.OrderChannelOptions, Context.Runtime.Activity);
        _processSignal = EngineQueue<byte>.Latest(
            ChannelOption.ProcessSignal, Context.Runtime.Activity);
    }

    public EngineExecutorStatus Status { get; internal set; }
    public EngineExecutorReason Reason { get; internal set; }
    public long Id { get; set; }
    public abstract EngineExecutorType Type { get; }
    public EngineExecutorRole Role { get; set; }
    public long CreatedAt { get; set; }
    public EngineWorker Worker { get; }
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    public required StockSide Side { get; init; }
    public decimal Price { get; init; }
    public required decimal Size { get; init; }
    public required string OrderRef { get; init; }
    public bool KeepInPlay { get; init; }
    public EngineOrder? Current { get; private set; }
    public EngineExecutorContext Context { get; }
    public Microsoft.Extensions.Logging.ILogger Logger { get; }
    protected decimal MinBetSize { get; }
    internal bool Halted { get; private set; }

    /// <summary>
    /// Builds a log prefix "[task][worker][executor][method]", with the method name filled in by
    /// the compiler.
    /// </summary>
    protected string Tag([CallerMemberName] string method = "")
        => $"[{Worker.TaskBase.Id}][{Worker.Id}][{Id}][{method}]";

    /// <summary>
    /// Appends to the order history and makes the order Current; it does not index the bet id.
    /// </summary>
    internal void Adopt(EngineOrder order)
    {
        Orders.Add(order);
        Current = order;
    }

    internal void Index(EngineOrder order)
    {
        // A repeated bet id overwrites the earlier entry, so the last indexed order wins.
        _byBetId[order.BetId] = order;
    }

    public bool TryRoute(string betId, out EngineOrder order)
    {
        // When the lookup fails, order is null despite its non-nullable type.
        return _byBetId.TryGetValue(betId, out order!);
    }

    public void SetStatus(
        EngineExecutorStatus status,
        EngineExecutorReason reason,
        string tag,
        string error = "")
    {
        // Ignored when halted, unchanged or already finished, so the first terminal status sticks:
        // Failed followed by Cancelled stays Failed. A new reason with the same status is also
        // dropped.
        if (Halted || Status == status || Status.IsFinished()) return;
        Status = status;
        Reason = reason;
        Logger.LogInformation("{Tag} {Status} {Reason} {Error}", tag, status, reason, error);
        Context.Journal.RecordExecutor(this, status);
        SaveState();
        Worker.Wake();
    }

    internal void Start()
    {
        // Fire-and-forget; each loop catches its own exceptions and turns them into a status.
        _ = RunProcessLoopAsync(Context.CancelToken);
        _ = ProcessingOrderAsync(Context.CancelToken);
    }

    internal void Halt()
    {
        // Only sets the flag: SetStatus becomes a no-op and ProcessingDenied returns true, but the
        // loops keep running.
        Halted = true;
    }

    public void Wake()
    {
        _processSignal.Post(0);
    }

    public async Task CloseAsync(CancellationToken ct)
    {
        if (Status.IsFinished()) return;
        await _processGate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            var current = Current;
            if (current is not null && current.Status.IsLive() 
                && current.SizeRemaining > 0)
            {
                // The cancel gets its own 10-second limit instead of ct, so it is bounded even if
                // ct never fires; ct only limits the wait for the gate.
                using var cleanup = 
                    new CancellationTokenSource(TimeSpan.FromSeconds(10));
                await CancelAsync(current, cleanup.Token).ConfigureAwait(false);
            }
        }
        finally
        {
            _processGate.Release();
        }
    }

    public void OnMarket(EnginePrice priceUpdate)
    {
        // Wakes only when Update reports that the stored price state changed.
        if (PriceUpdate.Update(priceUpdate)) Wake();
    }

    public void OnOrderUpdate(StockOrderUpdate update)
    {
        // Takes no gate; the update is applied later by ProcessingOrderAsync.
        _orderProcessor.Post(update);
    }

    public bool ProcessingDenied()
    {
        return Halted || Status.IsFinished() || PriceUpdate.Status.IsSuspended();
    }

    public async Task ShutdownAsync()
    {
        await _processGate.WaitAsync().ConfigureAwait(false);
        // Saving under the gate keeps the snapshot from being taken in the middle of a processing
        // pass.
        try { SaveState(); }
        finally { _processGate.Release(); }
    }

    public async Task ReconcileAsync(CancellationToken ct)
    {
        if (Status.IsFinished()) return;
        await _processGate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            var stored = await Context.Store.LoadOrdersAsync(Id, ct).ConfigureAwait(false);
            // With no stored orders nothing is restored and nothing is saved.
            if (stored.Count == 0) return;
            // Ascending record id means the last non-rejected order becomes Current; rejected
            // orders join the history without becoming Current.
            foreach (var record in stored.OrderBy(r => r.Id))
            {
                var restored = EngineOrder.Restore(this, record);
                if (restored.Status == EngineOrderStatus.Rejected) Orders.Add(restored);
                else Adopt(restored);
            }
            // Fill is rebuilt from all restored trades, e.g. 2 at 3.0 and 2 at 4.0 restore size 4
            // at average 3.5.
            Fill.Restore(LedgerAvgPrice(), LedgerSize());
            // Open means placed on the exchange (has a bet id) and not in a finished status.
            var open = Orders.Where(o => o.BetId.Length > 0 && !o.Status.IsFinished()).ToList();
            if (open.Count == 0)
            {
                SaveState();
                return;
            }
            Dictionary<string, StockOrder> onExchange;
            try
            {
                onExchange = await Context.OrderApi.CurrentOrdersAsync(
                    open.Select(o => o.BetId).ToHashSet(), ct).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any failure of the lookup fails the whole executor instead of leaving orders
                // unverified.
                SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.ApiError, Tag(), ex.Message);
                return;
            }
            foreach (var order in open)
            {
                // One open order missing from the exchange fails the executor and stops
                // reconciling the rest.
                if (!onExchange.TryGetValue(order.BetId, out var live))
                {
                    SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.BetNotFound, Tag(), $"bet={order.BetId}");
                    return;
                }
                order.Reconcile(live);
            }
            SaveState();
        }
        finally { _processGate.Release(); }
    }

    protected async Task<bool> PlaceAsync(EngineOrder order, CancellationToken ct)
    {
        // Precondition: the order must not already carry a bet id.
        if (order.BetId.Length > 0)
            throw new InvalidOperationException(
                $"{Tag()} bet={order.BetId} is already on the exchange");
        // Placing is journaled before the call, so it is recorded even if the call throws.
        Context.Journal.RecordOrder(this, order, EngineOrderStatus.Placing);
        try
        {
            var result = await Context.OrderApi.PlaceAsync(order, ct).ConfigureAwait(false);
            // Success needs both no error and a bet id; a reply with neither is handled as a
            // rejection.
            if (result.Error is null && result.BetId.Length > 0)
            {
                await order.Create(result).ConfigureAwait(false);
                Worker.Wake();
                Wake();
                Logger.LogInformation("{Tag} {Status} bet={BetId} price={Price} matched={Matched}",
                    Tag(), order.Status, order.BetId, order.AvgPriceMatched, order.SizeMatched);
                Context.Notifier.OrderPlaced(this, order);
                return true;
            }
            // The reject message is Error when present, otherwise RejectCode.
            await order.Reject(result.Error ?? result.RejectCode, result.RejectCode).ConfigureAwait(false);
            Context.Notifier.OrderRejected(this, order, order.Error ?? "rejected");
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.PlaceError, Tag(), order.Error);
        }
        catch (OperationCanceledException)
        {
            // A cancelled token marks the executor Cancelled, not Failed.
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception ex)
        {
            Context.Notifier.OrderRejected(this, order, ex.Message);
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), ex.Message);
        }
        return false;
    }

    protected async Task<bool> CancelAsync(EngineOrder order, CancellationToken ct)
    {
        // Precondition: the order must have a bet id.
        if (order.BetId.Length == 0)
            throw new InvalidOperationException(
                $"{Tag()} order {order.Id} is not on the exchange");
        Context.Journal.RecordOrder(this, order, EngineOrderStatus.Canceling);
        try
        {
            var result = await Context.OrderApi.CancelAsync(order, ct).ConfigureAwait(false);
            if (result.Error is null)
            {
                // A successful cancel marks the whole executor Cancelled, not just this order.
                order.Cancelled(result.SizeCancelled);
                SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Cancelled, 
                    Tag(), $"bet={order.BetId} cancelled={result.SizeCancelled}");
                return true;
            }
            // A refused cancel leaves the executor status unchanged; only the order and the log
            // record it.
            order.RejectCancel(result.RejectCode ?? result.Error);
            Logger.LogWarning("{Tag} bet={BetId} cancel failed: {Error}", Tag(), order.BetId, result.Error);
        }
        catch (OperationCanceledException)
        {
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception ex)
        {
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), ex.Message);
        }
        return false;
    }

    private async Task ProcessingOrderAsync(CancellationToken ct)
    {
        try
        {
            // The loop ends when the queue completes, and cancellation ends it through the catch
            // below.
            while (await _orderProcessor.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                // Counts drained items so Done is told the exact number even when processing
                // throws.
                var taken = 0;
                await _processGate.WaitAsync(ct).ConfigureAwait(false);
                try
                {
                    var changed = false;
                    while (_orderProcessor.Reader.TryRead(out var update))
                    {
                        taken++;
                        // Updates for unknown bet ids are skipped but still counted.
                        if (!TryRoute(update.OrderId, out var order)) continue;
                        changed |= order.Update(update);
                    }
                    // One save per batch, however many updates changed orders.
                    if (changed) SaveState();
                    // Runs after every batch, even when no order changed.
                    await SafeProcessAsync(ct).ConfigureAwait(false);
                }
                finally
                {
                    _processGate.Release();
                    _orderProcessor.Done(taken);
                }
            }
        }
        catch (OperationCanceledException)
        {
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception ex)
        {
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), ex.Message);
        }
        finally
        {
            _orderProcessor.Close();
        }
    }

    private async Task RunProcessLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _processSignal.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                var taken = 0;
                while (_processSignal.Reader.TryRead(out _)) taken++;
                try
                {
                    // The gate wait is inside the try so Done still runs if the wait is cancelled.
                    await _processGate.WaitAsync(ct).ConfigureAwait(false);
                    try { await SafeProcessAsync(ct).ConfigureAwait(false); }
                    finally { _processGate.Release(); }
                }
                finally
                {
                    _processSignal.Done(taken);
                }
            }
        }
        catch (OperationCanceledException)
        {
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception ex)
        {
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), ex.Message);
        }
        finally
        {
            _processSignal.Close();
        }
    }

    /// <summary>
    /// Converts failures of subclass logic into a status, so an exception in ProcessAsync does not
    /// end either loop.
    /// </summary>
    private async Task SafeProcessAsync(CancellationToken ct)
    {
        try
        {
            await ProcessAsync(ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception ex)
        {
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), ex.Message);
        }
    }

    /// <summary>
    /// Called with the gate held, so implementations must not call CloseAsync, ShutdownAsync or
    /// ReconcileAsync.
    /// </summary>
    public abstract Task ProcessAsync(CancellationToken ct);

    public abstract string SerializeSetting();
    public abstract void RestoreSetting(string json);

    private void SaveState()
    {
        try
        {
            // Storage errors are logged, not thrown, so status changes and the loops carry on when
            // saving fails.
            Context.Store.SaveExecutor(
                Storage.StorageMapping.ToStored(this));
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "{Tag} executor could not be stored", Tag());
        }
    }

    /// <summary>
    /// Returns null instead of 0 when nothing has traded.
    /// </summary>
    private decimal? LedgerSize()
    {
        var volume = Orders.Sum(o => o.Trades.Sum(t => t.Size));
        return volume > 0 ? volume : null;
    }

    private decimal? LedgerAvgPrice()
    {
        var volume = 0m;
        var value = 0m;
        foreach (var trade in Orders.SelectMany(o => o.Trades))
        {
            volume += trade.Size;
            value += trade.Size * trade.Price;
        }
        // Volume-weighted average trade price, or null with no volume, so dividing by zero is
        // avoided.
        return volume > 0 ? value / volume : null;
    }
}
