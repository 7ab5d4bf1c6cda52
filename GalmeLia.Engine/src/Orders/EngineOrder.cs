using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Orders;

/// <summary>
/// One of the engine's orders — a mutable owned record with identity, tracking
/// the remote lifecycle from <see cref="EngineOrderStatus.Pending"/> to a
/// terminal status.
/// </summary>
/// <remarks>
/// <para>
/// Identity is the connector-assigned bet id; setting it indexes the order on
/// its executor (<see cref="EngineExecutor.Index"/>).
/// </para>
/// <para>
/// Fill records are deduplicated by trade id, so a fill arriving more than
/// once books exactly once.
/// </para>
/// </remarks>
public sealed class EngineOrder
{
    /// <summary>
    /// Set by Sync when that call booked at least one new trade, and read by Update straight after.
    /// </summary>
    private bool _booked;

    private string _betId = string.Empty;

    /// <summary>
    /// Every matched piece booked on this order, in arrival order.
    /// </summary>
    public List<EngineTrade> Trades { get; } = [];

    /// <summary>
    /// Trade ids seen so far, compared ordinally. A trade is booked only when its id is added here
    /// for the first time.
    /// </summary>
    private readonly HashSet<string> _seen = new(StringComparer.Ordinal);

    public EngineOrder(EngineExecutor executor)
    {
        Executor = executor;
        ExecutorId = executor.Id;
        PlacedAt = executor.Context.Runtime.NowMilliseconds;
    }

    public EngineExecutor Executor { get; }

    public long Id { get; set; }

    public long ExecutorId { get; set; }

    public string BetId
    {
        get => _betId;
        set
        {
            _betId = value;
            if (value.Length > 0)
            {
                // The connector's id is the active identity from the place
                // onwards — index it so updates resolve to this record.
                Executor.Index(this);
            }
        }
    }

    public EngineOrderStatus Status { get; set; }

    /// <summary>
    /// The limit price.
    /// </summary>
    public decimal Price { get; set; }

    public decimal Size { get; set; }

    public decimal? AvgPriceMatched { get; set; }

    public decimal? SizeMatched { get; set; }

    public decimal? SizeRemaining { get; set; }

    /// <summary>
    /// The size the venue cancelled, when reported.
    /// </summary>
    public decimal? SizeCancelled { get; set; }

    public string? Error { get; set; }

    public string? RejectCode { get; set; }

    /// <summary>
    /// When the order was placed (ms), stamped from the runtime clock.
    /// </summary>
    public long PlacedAt { get; set; }

    private string Tag([CallerMemberName] string method = "") =>
        $"[{Executor.Worker.TaskBase!.Id}][{Executor.Worker.Id}][{Executor.Id}][{method}]";

    /// <summary>
    /// Rebuilds a stored order onto its (preloaded) executor — the book
    /// rebuild on a warm start, statuses and trade log straight off the row.
    /// </summary>
    internal static EngineOrder Restore(EngineExecutor executor, StoredOrder row)
    {
        // BetId is assigned last in the initializer, so the setter indexes the order after every
        // other field is restored. An empty id is not indexed.
        EngineOrder order = new(executor)
        {
            Id = row.Id,

            ExecutorId = row.ExecutorId,

            Status = row.Status,

            Price = row.Price,

            Size = row.Size,

            AvgPriceMatched = row.AvgPriceMatched,

            SizeMatched = row.SizeMatched,

            SizeRemaining = row.SizeRemaining,

            SizeCancelled = row.SizeCancelled,

            Error = row.Error,

            RejectCode = row.RejectCode,

            PlacedAt = row.PlacedAt,

            BetId = row.BetId,
        };

        // Trades are restored in stored id order. They do not go through Book, so no fill is
        // applied or stored a second time.
        foreach (StoredTrade stored in row.Trades.OrderBy(t => t.Id))
        {
            order.Trades.Add(stored.ToTrade());

            // Seen set by trade id, so replayed fills are not booked again.
            if (stored.TradeId.Length > 0)
            {
                order._seen.Add(stored.TradeId);
            }
        }

        return order;
    }

    /// <summary>
    /// Adopts the order the venue returned on place.
    /// </summary>
    public async Task Create(StockOrderUpdate placed)
    {
        Executor.Adopt(this);
        BetId = placed.OrderId;
        SizeRemaining = placed.SizeRemaining;

        if (placed.Status is { } venue)
        {
            Status = venue.ToStatus();
        }

        // Stored before anything else reads the order, so it never exists
        // without its row.
        long id = await Executor.Context.Store.AddOrderAsync(this.ToStored()).ConfigureAwait(false);

        Id = id;

        // The placed update goes to the market manager before the held order is looked up.
        Executor.Context.Runtime.Markets.OrderUpdate(placed);

        StockOrder? live = Executor.HeldOrder(BetId);

        if (live is not null)
        {
            // The row was only just added, so the state is saved whether or not Sync reports a
            // change.
            Sync(live);
            SaveState();
        }

        Executor.Context.Journal.RecordOrder(Executor, this, Status);
    }

    /// <summary>
    /// The place leg failed; stored with the verbatim venue code when one was
    /// given.
    /// </summary>
    public async Task Reject(string error, string? rejectCode = null)
    {
        // Into the executor's set first: the journal and the record must see
        // the order.
        Executor.Orders.Add(this);

        Status = EngineOrderStatus.Rejected;

        Error = Clip(error);

        RejectCode = rejectCode;

        long id = await Executor.Context.Store.AddOrderAsync(this.ToStored()).ConfigureAwait(false);

        Id = id;

        Executor.Context.Journal.RecordOrder(Executor, this, Status);
    }

    /// <summary>
    /// Records the size the venue reported cancelled and stores the order.
    /// </summary>
    public void Cancelled(decimal? sizeCancelled)
    {
        SizeCancelled = sizeCancelled;
        SaveState();
    }

    /// <summary>
    /// A terminal cancel refusal recorded against the order for the forensic
    /// journal (E-3).
    /// </summary>
    public void RejectCancel(string error)
    {
        Error = Clip(error);
        SaveState();
        Executor.Context.Journal.RecordOrder(Executor, this, EngineOrderStatus.CancelRejected);
    }

    /// <summary>
    /// Folds a pushed or polled state in: new fills book exactly once and the
    /// status and sizes follow the venue.
    /// </summary>
    /// <returns>Whether it changed anything — savers write only then.</returns>
    public bool Update(StockOrder live)
    {
        EngineOrderStatus before = Status;

        if (!Sync(live))
        {
            return false;
        }

        // A record is made only when the status moved or this sync booked a new fill.
        if (Status != before || _booked)
        {
            // Every booked piece is one record whose status is what the
            // venue reports then.
            Executor.Context.Journal.RecordOrder(Executor, this, Status);
        }

        SaveState();

        return true;
    }

    /// <summary>
    /// Same as <see cref="Update"/>, but always records the reconciliation
    /// even when nothing changed, because a force-sync is itself an observable event.
    /// </summary>
    public void Reconcile(StockOrder live)
    {
        Sync(live);
        SaveState();
        Executor.Context.Journal.RecordReconciled(Executor, this);
        Executor.Logger.LogInformation("{Tag} bet {BetId} {Status} matched={Matched}",
            Tag(), BetId, Status, SizeMatched);
    }

    /// <returns>Whether it changed anything — savers write only then.</returns>
    private bool Sync(StockOrder live)
    {
        // Reset on every call, so the flag reflects only this sync.
        _booked = false;

        foreach (StockTrade trade in live.Trades)
        {
            if (_seen.Add(trade.TradeId))
            {
                // Sync reaches here only after Create has assigned Id, so booked trades carry the
                // stored order id.
                Book(new EngineTrade
                {
                    OrderId = Id,

                    TradeId = trade.TradeId,

                    Price = trade.Price,

                    Size = trade.Size,

                    Time = trade.MatchedAt,
                });

                _booked = true;
            }
        }

        StockOrderStatus venue = live.Status;
        // A zero match is kept as null, not 0.
        decimal? matched = live.Matched > 0 ? live.Matched : null;
        // For example, a live order of size 10 with 4 matched has 6 remaining. Once the venue
        // status is no longer live, remaining is 0.
        decimal? remaining = venue.IsLive() ? live.Size - live.Matched : 0m;
        EngineOrderStatus status = venue.ToStatus();

        // An executable order with any matched size is tracked as Traded. A null match does not
        // lift it.
        if (status == EngineOrderStatus.Executable && matched > 0)
        {
            status = EngineOrderStatus.Traded;
        }

        // Compared against the previous values before they are overwritten below.
        bool changed = _booked
            || status != Status
            || SizeMatched != matched
            || SizeRemaining != remaining;

        Status = status;

        SizeMatched = matched;

        // A missing average price keeps the last known one.
        AvgPriceMatched = live.AveragePrice ?? AvgPriceMatched;

        SizeRemaining = remaining;

        return changed;
    }

    /// <summary>
    /// Applies one matched fill: trade log, executor fill, storage.
    /// </summary>
    private EngineTrade Book(EngineTrade trade)
    {
        // Order of steps: trade log, then the executor's fill, then storage.
        Trades.Add(trade);
        Executor.Fill.Apply(trade);
        Executor.Context.Store.AddTrade(trade.ToStored());

        Executor.Logger.LogInformation(
            "{Tag} bet={BetId} price={Price} size={Size}",
            Tag(), BetId, trade.Price, trade.Size);

        return trade;
    }

    private void SaveState()
    {
        // A storage failure is logged and swallowed, so the in-memory order can run ahead of its
        // row.
        try
        {
            Executor.Context.Store.SaveOrder(this.ToStored());
        }
        catch (Exception e)
        {
            Executor.Logger.LogError(e, "{Tag} order could not be stored", Tag());
        }
    }

    /// <summary>
    /// Null passes through. A 150-character message keeps its first 100 characters.
    /// </summary>
    private static string? Clip(string? error) =>
        error?.Length > 100 ? error[..100] : error;
}
