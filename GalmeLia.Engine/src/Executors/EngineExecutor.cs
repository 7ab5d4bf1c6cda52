using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Prices;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading.Channels;

namespace GalmeLia.Engine.Executors;

/// <summary>
/// Owns one exchange order for the strategy task
/// the ledger, the place/cancel calls, and the retry state
///
/// A strategy may hold more than one executor in flight at once
/// - price change : the old order is still live while the new one is placed
/// - retry with relaxed condition: the failed order is abandoned while its replacement places
/// - partial fill then cancel : the remainder returns while new fills keep arriving
/// - two sides at a time : back and lay take separate slots on the same selection
///
/// An unqualified update is queued
/// - one consumer matches it by the bet id the order stream carries
/// </summary>
public abstract class EngineExecutor
{
    protected EngineExecutor(EngineWorker worker)
    {
        Worker = worker;
        Context = worker.ExecutorContext;
        Logger = Context.Logger;
        MinBetSize = Context.Currency.MinBetSize;
        CreatedAt = Context.Runtime.NowMilliseconds;

        _orderProcessor = EngineQueue<StockOrder>.Unbounded(ChannelOption.OrderChannelOptions, Context.Runtime.Activity);
        _processSignal = EngineQueue<byte>.Latest(ChannelOption.ProcessSignal, Context.Runtime.Activity);
    }

    /// <summary>
    /// The mailbox the order stream posts into
    /// - so OnOrderUpdate only appends to this
    /// Unbounded, not bounded
    /// - a dropped update would miss a fill indefinitely
    /// </summary>
    private readonly EngineQueue<StockOrder> _orderProcessor;

    // the wake-ups of the process loop, only the latest is kept
    private readonly EngineQueue<byte> _processSignal;

    public abstract EngineExecutorType Type { get; }

    public abstract string SerializeSetting();
    public abstract void RestoreSetting(string json);

    /// <summary>
    /// One pass of the strategy, run under the process gate
    /// </summary>
    public abstract Task ProcessAsync(CancellationToken ct);

    /// <summary>
    /// The matched average price and size over every owned order
    /// </summary>
    public EngineExecutorFill Fill { get; } = new EngineExecutorFill();

    /// <summary>
    /// The latest price state of the market, updated by OnMarket
    /// </summary>
    internal EnginePrice PriceUpdate { get; } = new EnginePrice();

    public EngineWorker Worker { get; }

    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    public required StockSide Side { get; init; }

    /// <summary>
    /// The entered price of the side
    /// and the size bet per placement
    /// bound at the call, not by a later read of the worker
    /// </summary>
    public decimal Price { get; init; }
    public required decimal Size { get; init; }

    public required string OrderRef { get; init; }
    public bool KeepInPlay { get; init; }
    public bool CancelUnmatched { get; init; }

    /// <summary>
    /// The current order, the latest one adopted
    /// </summary>
    public EngineOrder Current { get; private set; }

    /// <summary>
    /// The owned orders, in creation order, rejected ones included
    /// </summary>
    public List<EngineOrder> Orders { get; } = [];

    // by the id of every bet it owns, read by TryRoute

    private readonly Dictionary<string, EngineOrder> _byBetId = new(StringComparer.Ordinal);

    /// <summary>The context the worker built for this executor</summary>
    public EngineExecutorContext Context { get; }

    public EngineExecutorStatus Status { get; internal set; }
    public EngineExecutorReason Reason { get; internal set; }
    public long Id { get; set; }
    public EngineExecutorRole Role { get; set; }
    public long CreatedAt { get; set; }

    public ILogger Logger { get; }

    // the currency's minimum bet, read once at construction

    protected decimal MinBetSize { get; }

    internal bool Halted { get; private set; }

    /// <summary>
    /// Tag for every log line of the entry
    /// - the account task and the worker identify the executor
    /// - the method name says which call reached it
    /// methods need not pass it
    /// </summary>
    protected string Tag([CallerMemberName] string method = "") =>
        $"[{Worker.TaskBase.Id}][{Worker.Id}][{Id}][{method}]";

    /// <summary>
    /// Adds the order to the ledger and makes it the current one
    /// </summary>
    internal void Adopt(EngineOrder order)
    {
        Orders.Add(order);
        Current = order;
    }
    internal void Index(EngineOrder order) => _byBetId[order.BetId] = order;

    /// <summary>
    /// Finds the owned order a bet belongs to
    /// - read for every exchange order edit
    /// </summary>
    public bool TryRoute(string betId, out EngineOrder order)
    {
        return _byBetId.TryGetValue(betId, out order);
    }

    /// <summary>Guards the check and change of the status in SetStatus.</summary>
    private readonly object _statusLock = new();

    // convention: the first terminal status explains the closure
    // - a stream disconnect or a feed loss that arrives in the meantime changes nothing
    public void SetStatus(EngineExecutorStatus status, EngineExecutorReason reason, string tag, string error = "")
    {
        // Ignored once halted, when the status is unchanged, or after a finished status is set. A
        // repeated status therefore writes no journal row and no save.
        lock (_statusLock)
        {
            if (Halted || Status == status || Status.IsFinished())
                return;

            Status = status;
            Reason = reason;
        }

        Logger.LogInformation("{Tag} {Status} {Reason} {Error}", tag, status, reason, error);

        // Journal first, then the stored row, then the worker wake-up, so the worker reads a
        // status that is already recorded.
        Context.Journal.RecordExecutor(this, status);
        SaveState();

        Worker.Wake();
    }

    /// <summary>
    /// Runs once the executor is registered on the worker
    /// awaiting the mailbox and the wake-up
    /// bounded by the same token as the stream loop
    /// - exits together with the worker task
    /// </summary>
    internal void Start()
    {
        // Neither loop is awaited. Each one catches its own failures and turns them into the
        // executor's status.
        RunProcessLoopAsync(Context.CancelToken);
        ProcessingOrderAsync(Context.CancelToken);
    }

    /// <summary>
    /// There's no way of undoing or ignoring it at this point
    /// Only the worker's shutdown sets this
    /// - after it returns no status change is accepted
    /// </summary>
    internal void Halt() => Halted = true;

    /// <summary>
    /// One consumer drains the whole mailbox, so a wake-up released
    /// while the loop still holds the strategy thread collapses into the pass in hand
    /// - the later post cannot bypass it and race ahead of the order updates
    /// </summary>
    public void Wake() => _processSignal.Post(0);

    /// <summary>
    /// Cancels the most recent live wager with a remaining size
    /// - a successful cancel marks the executor cancelled
    /// </summary>
    public async Task CloseAsync(CancellationToken ct)
    {
        // Checked before the gate, so a finished executor never waits behind a running pass.
        if (Status.IsFinished())
            return;

        // same gate as the Process loop
        // - a cancel while a placement is in flight would race it on Orders
        await _processGate.WaitAsync(ct).ConfigureAwait(false);

        try
        {
            var current = Current;
            // A null remaining size counts as nothing to cancel.
            if (current is { } && current.Status.IsLive() &&
                current.SizeRemaining is not null and > 0m)
            {
                // bounded, so shutdown cannot stall on the exchange
                using var cleanup = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                await CancelAsync(current, cleanup.Token).ConfigureAwait(false);
            }
        }
        finally
        {
            _processGate.Release();
        }
    }

    /// <summary>
    /// Only the latest update matters here
    /// A new one posts the wake-up and the Process loop picks it up
    /// </summary>
    public void OnMarket(EnginePrice priceUpdate)
    {
        // Only a price state that actually changed wakes the loop.
        if (PriceUpdate.Update(priceUpdate))
            Wake();
    }

    /// <summary>
    /// Posts the order into the executor's mailbox
    /// </summary>
    public void OnOrderUpdate(StockOrder order) =>
        _orderProcessor.Post(order);

    /// <summary>
    /// True once the executor has been halted, its status is final or the market is suspended
    /// - a late market event or signal must not resume processing of a dead executor
    /// </summary>
    public bool ProcessingDenied() =>
        Halted || Status.IsFinished() || PriceUpdate.Status.IsSuspended();

    /// <summary>
    /// Writes the closing status to disk
    /// Waits for an in-flight Process pass to finish
    /// - the pass may still be applying fills and saving state
    /// - a save racing that write would restore the pre-shutdown ledger
    /// </summary>
    public async Task ShutdownAsync()
    {
        // No token here, so shutdown always waits for the pass in hand before the final save.
        await _processGate.WaitAsync().ConfigureAwait(false);
        try
        {
            SaveState();
        }
        finally
        {
            _processGate.Release();
        }
    }

    // the gate Process loop and the resume reconcile share
    // - held across each iteration of the process loop
    // - without it a placement can start while
    //   the loop is inside a stream await for another

    private readonly SemaphoreSlim _processGate = new(1, 1);

    /// <summary>
    /// Rebuilds the ledger from the exchange after a resume
    /// Restores the ledger from each stored order, adopting the ones that were not rejected
    /// - a rejected row is kept, never adopted
    /// - every unfinished order with a bet id is reconciled with the exchange
    ///   so the fills already taken are not taken again
    /// </summary>
    public async Task ReconcileAsync(CancellationToken ct)
    {
        if (Status.IsFinished())
            return;

        await _processGate.WaitAsync(ct).ConfigureAwait(false);

        try
        {
            IReadOnlyList<StoredOrder> stored = await Context.Store
                .LoadOrdersAsync(Id, ct).ConfigureAwait(false);

            // With nothing stored, the executor keeps the state the factory restored, and nothing
            // is saved.
            if (stored.Count is 0)
                return;

            // oldest first, so the Current adopted below is the latest order
            // stored order alone reconstructs the fill, the running setting does not
            foreach (StoredOrder row in stored.OrderBy(r => r.Id))
            {
                var order = EngineOrder.Restore(this, row);
                // A rejected order stays in Orders but never becomes Current.
                if (order.Status is EngineOrderStatus.Rejected)
                    Orders.Add(order);
                else Adopt(order);
            }

            // This replaces the fill the factory read from the row. Example: trades of 2 at 3.0
            // and 4 at 2.5 give a cost of 16 over a size of 6, an average of about 2.667.
            Fill.Restore(LedgerAvgPrice(), LedgerSize());

            // unset id (`""`) stays unset
            List<EngineOrder> owned = [.. Orders.Where(o => o.BetId.Length > 0 && !o.Status.IsFinished())];
            if (owned.Count is 0)
            {
                // Saved even when nothing needs checking, so the recomputed fill is stored.
                SaveState();
                return;
            }

            foreach (EngineOrder order in owned)
            {
                StockOrder? held;
                try
                {
                    held = await HeldOrderAsync(order.BetId, ct).ConfigureAwait(false);
                }
                catch (Exception err)
                {
                    // The first failed lookup ends the reconcile. Orders reconciled before it stay
                    // updated in memory.
                    Logger.LogError(err, "{Tag} failed", Tag());
                    SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.ApiError, Tag(), err.Message);
                    return;
                }

                if (held is null)
                {
                    // A bet that neither the stream nor the order api knows fails the executor
                    // rather than leaving the ledger as stored.
                    SetStatus(
                        EngineExecutorStatus.Failed,
                        EngineExecutorReason.BetNotFound,
                        Tag(),
                        $"bet={order.BetId}");
                    return;
                }

                order.Reconcile(held);
            }

            SaveState();
        }
        finally
        {
            _processGate.Release();
        }
    }

    /// <summary>
    /// Sends the strategy order to the exchange as the executor's own
    /// - the bet starts unmatched and its fills arrive on the same stream
    /// into the order ledger
    /// - a process resume reconstructs the ledger instead
    ///   Returns true once the order has been accepted and the ledger created
    /// </summary>
    protected async Task<bool> PlaceAsync(EngineOrder order, CancellationToken ct)
    {
        // Each order is placed at most once; its bet id is set only by an accepted placement.
        if (order.BetId.Length > 0)
            throw new InvalidOperationException($"{Tag()} bet={order.BetId} is already on the exchange");

        // Journaled as Placing before the call, so the attempt is recorded even when the call
        // throws.
        Context.Journal.RecordOrder(this, order, EngineOrderStatus.Placing);

        try
        {
            StockOrderResult result = await Context.OrderApi.PlaceAsync(order, ct).ConfigureAwait(false);

            // An order in the result means the exchange accepted it. Anything else is handled as a
            // rejection.
            if (result.Order is { } update)
            {
                await order.Create(update).ConfigureAwait(false);

                // Both the worker and this executor are woken. The pass this executor's wake-up
                // starts still waits for the process gate.
                Worker.Wake();

                Wake();

                Logger.LogInformation("{Tag} {Status} bet={BetId} price={Price} matched={Matched}", Tag(), order.Status, order.BetId, order.AvgPriceMatched, order.SizeMatched);

                Context.Notifier.OrderPlaced(this, order);
                return true;
            }

            // The code is preferred over the reason as the error text.
            await order.Reject(result.Code ?? result.Reason?.ToString(), result.Code).ConfigureAwait(false);

            Context.Notifier.OrderRejected(this, order, order.Error ?? "rejected");

            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.PlaceError, Tag(), order.Error);
        }
        catch (OperationCanceledException)
        {
            // Cancellation of ct reports the Canceled reason, distinct from Cancelled, which only
            // a successful exchange cancel reports.
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception err)
        {
            Logger.LogError(err, "{Tag} failed", Tag());

            Context.Notifier.OrderRejected(this, order, err.Message);

            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), err.Message);
        }

        return false;
    }

    /// <summary>
    /// Cancels the exchange order and reports the residual as Cancelled
    ///   The exchange repeats the change feed with the updated remaining size
    /// - the update the result carries is applied to the markets right away
    /// The residual is Cancelled exactly
    /// - size minus what was matched on the stream
    /// </summary>
    protected async Task<bool> CancelAsync(EngineOrder order, CancellationToken ct)
    {
        // A cancel needs the bet id the exchange gave at placement.
        if (order.BetId.Length is 0)
            throw new InvalidOperationException($"{Tag()} order {order.Id} is not on the exchange");

        Context.Journal.RecordOrder(this, order, EngineOrderStatus.Cancelling);

        try
        {
            StockOrderResult result = await Context.OrderApi.CancelAsync(order, ct).ConfigureAwait(false);

            // A null reason is the success case.
            if (result.Reason is null)
            {
                // Example: a size of 10 with 3.5 matched cancels 6.5. No matched size yet counts
                // as 0, so all 10 are cancelled.
                decimal cancelled = order.Size - (order.SizeMatched ?? 0);

                // stock reflect the remainder right away
                // - without this
                // - double the effect of an exposure cap until the change feed returns
                var update = result.Order;
                if (update is not null)
                    Context.Runtime.Markets.OrderUpdate(update);

                order.Cancelled(cancelled);

                // Marks the whole executor Cancelled, not only this order.
                SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Cancelled, Tag(), $"bet={order.BetId} cancelled={cancelled}");

                return true;
            }

            // A failed cancel only logs. The executor status stays as it was, and the caller gets
            // false.
            string error = result.Code ?? result.Reason.ToString()!;
            order.RejectCancel(error);

            Logger.LogWarning("{Tag} bet={BetId} cancel failed: {Error}", Tag(), order.BetId, error);
        }
        catch (OperationCanceledException)
        {
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception err)
        {
            Logger.LogError(err, "{Tag} failed", Tag());

            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), err.Message);
        }

        return false;
    }

    /// <summary>
    /// The exchange order read from the shared market state
    /// - which the order stream keeps current between calls
    /// Null while the stream has not delivered or retained the order
    /// - the caller decides whether to wait on Settled
    /// </summary>
    public StockOrder? HeldOrder(string betId) =>
        Context.Runtime.Markets.GetMarket(MarketId)?.Runner(RunnerId)?.Order(betId);

    //  private

    /// <summary>
    /// The order while the stream still carries it
    /// - otherwise fetched from the order api and applied to the shared market state
    /// Null when the order id is unknown
    /// </summary>
    private async Task<StockOrder?> HeldOrderAsync(string betId, CancellationToken ct)
    {
        // The stream's copy is used before any api read.
        StockOrder? held = HeldOrder(betId);
        if (held is { })
            return held;

        StockOrderUpdate? order = await Context.OrderApi
            .GetOrderAsync(betId, ct).ConfigureAwait(false);

        if (order is null)
            return null;

        // applied to the shared market state, then read back from it
        Context.Runtime.Markets.OrderUpdate(order);
        return HeldOrder(betId);
    }

    /// <summary>
    /// One consumer drains the mailbox on its task
    /// - matching each update back to the bet it belongs to by bet id
    /// The changes are applied to each order in one pass under the process gate
    /// - ReconcileAsync also holds it
    /// The state is saved when any order advanced, then Process runs
    /// </summary>
    private async Task ProcessingOrderAsync(CancellationToken ct)
    {
        try
        {
            while (await _orderProcessor.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                // Counts the updates taken in this batch. Done in the finally reports them even
                // when the pass throws.
                int taken = 0;

                // The gate is taken before draining, so updates that arrive during the wait join
                // this batch.
                await _processGate.WaitAsync(ct).ConfigureAwait(false);
                var advanced = false;
                try
                {
                    while (_orderProcessor.Reader.TryRead(out StockOrder? order))
                    {
                        taken++;

                        // An update whose bet id is not indexed is read, counted and dropped.
                        if (TryRoute(order.OrderId, out EngineOrder? target))
                            advanced |= target.Update(order);
                    }

                    if (advanced)
                        SaveState();

                    // Process runs after every drained batch, whether or not any order advanced.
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
            // SetStatus ignores this once the executor is halted or finished, so a shutdown cancel
            // does not overwrite the closing status.
            SetStatus(EngineExecutorStatus.Cancelled, EngineExecutorReason.Canceled, Tag());
        }
        catch (Exception err)
        {
            Logger.LogError(err, "{Tag} failed", Tag());
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), err.Message);
        }
        finally
        {
            _orderProcessor.Close();
        }
    }

    /// <summary>
    /// Runs Process once per drained batch of wake-ups, under the process gate
    /// </summary>
    private async Task RunProcessLoopAsync(CancellationToken ct)
    {
        try
        {
            while (await _processSignal.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
            {
                // every pending wake-up collapses into one pass
                int taken = 0;
                while (_processSignal.Reader.TryRead(out _))
                    taken++;

                try
                {
                    // the same gate as the order loop, so a pass never overlaps the order updates
                    await _processGate.WaitAsync(ct).ConfigureAwait(false);
                    try
                    {
                        await SafeProcessAsync(ct).ConfigureAwait(false);
                    }
                    finally
                    {
                        _processGate.Release();
                    }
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
        catch (Exception err)
        {
            Logger.LogError(err, "{Tag} failed", Tag());
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), err.Message);
        }
        finally
        {
            _processSignal.Close();
        }
    }

    /// <summary>
    /// Runs Process, turning a failure into the executor's status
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
        catch (Exception err)
        {
            Logger.LogError(err, "{Tag} failed", Tag());
            SetStatus(EngineExecutorStatus.Failed, EngineExecutorReason.Exception, Tag(), err.Message);
        }
    }

    /// <summary>
    /// Writes the executor row, logging a failure instead of throwing
    /// </summary>
    private void SaveState()
    {
        try
        {
            // A failed write is only logged. Memory stays ahead of storage until the next
            // successful save.
            Context.Store.SaveExecutor(StorageMapping.ToStored(this));
        }
        catch (Exception err)
        {
            Logger.LogError(err, "{Tag} executor could not be stored", Tag());
        }
    }

    // restores what the ledger records: the sum over every stored trade
    // - not the latest avgPriceMatched ... the exchange updates that away as fills arrive

    private decimal? LedgerSize()
    {
        var total = Orders.Sum(o => o.Trades.Sum(t => t.Size));
        // A zero total gives null, so an executor without trades restores an empty fill rather
        // than a zero one.
        return total > 0 ? total : null;
    }

    private decimal? LedgerAvgPrice()
    {
        decimal cost = 0, size = 0;
        foreach (EngineTrade trade in Orders.SelectMany(o => o.Trades))
        {
            size += trade.Size;
            cost += trade.Size * trade.Price;
        }
        // Null when there are no trades, which also keeps the division off a zero size.
        return size > 0 ? cost / size : null;
    }
}
