using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock.Markets;

/// <summary>
/// A runner of a market: its book, its orders keyed by order id, the drafts not placed yet keyed by
/// custom order id, and the fills that came before their order. Every change happens under Sync;
/// events are raised after it is released, so no handler runs while it is held.
/// </summary>
public class StockRunner
{
    private readonly List<StockTrade> _traded = [];

    public StockRunner(StockMarket market)
    {
        Market = market;
    }

    public string Id { get; init; } = string.Empty;
    public string? Title { get; init; }
    public string? IconUrl { get; init; }

    /// <summary>Where the runner sorts in its market, lowest first.</summary>
    public int SortPriority { get; init; }

    public StockMarket Market { get; }

    /// <summary>Levels held for this runner, and the volume traded at each price.</summary>
    public StockBook Book { get; } = new();

    /// <summary>Guards the dictionaries below and the runner's trades.</summary>
    protected readonly object Sync = new();

    /// <summary>Orders by venue order id.</summary>
    protected readonly Dictionary<string, StockOrder> DicOrders = [];

    /// <summary>Drafts by custom order id, until the venue's order replaces them.</summary>
    protected readonly Dictionary<string, StockOrder> DicDrafts = [];

    /// <summary>Fills parked by order id, for orders not known yet.</summary>
    protected readonly Dictionary<string, List<StockTradeUpdate>> DicFills = [];

    public event Action<StockOrder>? OrderChanged;
    public event Action<StockOrder>? DraftChanged;
    public event Action<StockTrade>? TradeAdded;

    /// <summary>Every order on the runner, resting, matched and ended alike. A copy.</summary>
    public IReadOnlyList<StockOrder> Orders
    {
        get { lock (Sync) return [.. DicOrders.Values]; }
    }

    /// <summary>The drafts not placed yet. A copy.</summary>
    public IReadOnlyList<StockOrder> Drafts
    {
        get { lock (Sync) return [.. DicDrafts.Values]; }
    }

    public StockOrder? Order(string orderId)
    {
        lock (Sync) return DicOrders.TryGetValue(orderId, out StockOrder? order) ? order : null;
    }

    /// <summary>The account's trades on this runner, newest first. A copy.</summary>
    public IReadOnlyList<StockTrade> Traded
    {
        get { lock (Sync) return [.. _traded]; }
    }

    /// <summary>Whether the account has traded this runner at all.</summary>
    public bool HasTrades
    {
        get { lock (Sync) return _traded.Count > 0; }
    }

    /// <summary>Orders that can still give exposure: live with size left unmatched.</summary>
    public IReadOnlyList<StockOrder> Resting
    {
        get { lock (Sync) return [.. DicOrders.Values.Where(o => o.Status.IsLive() && o.Size - o.Matched > 0)]; }
    }

    /// <summary>Legs proposed but not yet placed, counted into Expected.</summary>
    public IReadOnlyList<StockPositionLeg> Staged { get; set; } = [];

    /// <summary>Profit or loss the matched trades alone produce.</summary>
    public StockPnl Position => Market.Positions.Held(Id);

    /// <summary>What the matched trades pay if this runner wins, and if it loses.</summary>
    public decimal IfWin => Position.IfWin;
    public decimal IfLose => Position.IfLose;

    /// <summary>The matched trades, resting orders and staged legs together.</summary>
    public StockPnl Expected => Market.Positions.Expected(Id, Staged);

    /// <summary>What the position is worth closed at the price: the guaranteed exit.</summary>
    public virtual decimal? Green(decimal price) => GreenValue(price);

    /// <summary>Which way to back or lay the runner at the price, and how much, to level it.</summary>
    public virtual StockGreenStake GreenStake(decimal price) => GreenOrder(price);

    public (StockSide Side, decimal Size) Hedge(decimal price) =>
        Market.Positions.Hedge(Position, price);

    protected decimal GreenValue(decimal price) =>
        Market.Positions.Level(Position, price);

    protected StockGreenStake GreenOrder(decimal price)
    {
        var (side, size) = Hedge(price);
        return new StockGreenStake(side, size);
    }

    /// <summary>
    /// Applies an order update that names this runner: a draft under its custom id gives way to
    /// the venue's order, an unknown order is created with any fills parked for it, then the
    /// status and the update's trades are applied.
    /// </summary>
    public virtual void OrderUpdate(StockOrderUpdate orderUpdate)
    {
        if (orderUpdate.RunnerId != Id) return;

        List<StockTrade> trades = [];
        StockOrder order;
        StockOrder? draft = null;
        lock (Sync)
        {
            if (orderUpdate.CustomOrderId is { } custom && DicDrafts.Remove(custom, out draft))
                draft.SetStatus(StockOrderStatus.Inactive);

            order = Take(orderUpdate, trades);
            if (orderUpdate.Status is { } status) order.SetStatus(status);
            foreach (StockTradeUpdate trade in orderUpdate.Trades)
                if (order.TradeUpdate(trade) is { } added)
                {
                    Calculate(added);
                    trades.Add(added);
                }
            Expect();
        }

        if (draft is not null) RaiseDraftChanged(draft);
        RaiseOrderChanged(order);
        foreach (StockTrade trade in trades) RaiseTradeAdded(trade);
    }

    /// <summary>Applies an order read back from the venue's history; as OrderUpdate.</summary>
    public virtual void OrderRestore(StockOrderUpdate orderUpdate) => OrderUpdate(orderUpdate);

    /// <summary>
    /// Applies a fill that names this runner; a fill for an order not known yet is parked until
    /// the order's update arrives.
    /// </summary>
    public virtual void TradeUpdate(StockFillUpdate tradeUpdate)
    {
        if (tradeUpdate.RunnerId != Id) return;

        StockOrder? order;
        StockTrade? trade;
        lock (Sync)
        {
            if (!DicOrders.TryGetValue(tradeUpdate.OrderId, out order))
            {
                if (!DicFills.TryGetValue(tradeUpdate.OrderId, out List<StockTradeUpdate>? fills))
                    DicFills.Add(tradeUpdate.OrderId, fills = []);
                fills.Add(tradeUpdate.Trade);
                return;
            }

            trade = order.TradeUpdate(tradeUpdate.Trade);
            if (trade is null) return;
            Calculate(trade);
            Expect();
        }

        RaiseOrderChanged(order);
        RaiseTradeAdded(trade);
    }

    /// <summary>
    /// Creates a draft under the update's CustomOrderId, or moves the one held there to the
    /// update's side, price and size.
    /// </summary>
    public void DraftUpdate(StockOrderUpdate draftUpdate)
    {
        if (draftUpdate.CustomOrderId is not { } custom) return;

        StockOrder draft;
        lock (Sync)
        {
            if (DicDrafts.TryGetValue(custom, out StockOrder? held))
            {
                draft = held;
                // Nothing differs: no change to raise.
                if (!draft.Redraft(draftUpdate.Side, draftUpdate.Price, draftUpdate.Size)) return;
            }
            else
            {
                draft = new StockOrder
                {
                    OrderId = custom,
                    CustomOrderId = custom,
                    MarketId = Market.Id,
                    RunnerId = Id,
                    Side = draftUpdate.Side,
                    Price = draftUpdate.Price,
                    Size = draftUpdate.Size,
                    PlacedAt = draftUpdate.PlacedAt,
                };
                draft.SetStatus(StockOrderStatus.Draft);
                DicDrafts.Add(custom, draft);
            }
        }

        RaiseDraftChanged(draft);
    }

    /// <summary>Drops a draft; it is raised as Cancelled.</summary>
    public void RemoveDraft(string customOrderId)
    {
        StockOrder? draft;
        lock (Sync)
            if (!DicDrafts.Remove(customOrderId, out draft))
                return;
        draft.SetStatus(StockOrderStatus.Cancelled);
        RaiseDraftChanged(draft);
    }

    /// <summary>Drops every draft; each is raised as Cancelled.</summary>
    public void ClearDrafts()
    {
        List<StockOrder> drafts;
        lock (Sync)
        {
            drafts = [.. DicDrafts.Values];
            DicDrafts.Clear();
        }
        foreach (StockOrder draft in drafts)
        {
            draft.SetStatus(StockOrderStatus.Cancelled);
            RaiseDraftChanged(draft);
        }
    }

    /// <summary>
    /// Records a new trade, newest first by match time, and refreshes the matched legs of the
    /// market's position book. Called under Sync.
    /// </summary>
    protected void Calculate(StockTrade trade)
    {
        // The >= walks past trades with an equal time, so a later arrival at the same instant goes
        // behind them: ties keep arrival order.
        var i = 0;
        while (i < _traded.Count && _traded[i].MatchedAt >= trade.MatchedAt)
            i++;
        _traded.Insert(i, trade);

        Market.Positions.SetMatched(Id, [.. _traded.Select(t => new StockPositionLeg
        {
            Side = t.Side,
            Price = t.Price,
            Size = t.Size,
            Fee = t.Fee ?? 0m,
        })]);
    }

    /// <summary>
    /// Refreshes the resting legs of the market's position book from the live orders' unmatched
    /// size. Called under Sync.
    /// </summary>
    protected void Expect()
    {
        Market.Positions.SetResting(Id, [.. DicOrders.Values
            .Where(o => o.Status.IsLive() && o.Size - o.Matched > 0)
            .Select(o => new StockPositionLeg { Side = o.Side, Price = o.Price, Size = o.Size - o.Matched })]);
    }

    protected void RaiseOrderChanged(StockOrder order) => OrderChanged?.Invoke(order);

    protected void RaiseDraftChanged(StockOrder draft) => DraftChanged?.Invoke(draft);

    protected void RaiseTradeAdded(StockTrade trade) => TradeAdded?.Invoke(trade);

    /// <summary>
    /// The order an update names, created from it with any fills parked for it when it is new.
    /// Called under Sync.
    /// </summary>
    private StockOrder Take(StockOrderUpdate orderUpdate, List<StockTrade> trades)
    {
        if (DicOrders.TryGetValue(orderUpdate.OrderId, out StockOrder? held))
            return held;

        StockOrder order = new()
        {
            OrderId = orderUpdate.OrderId,
            CustomOrderId = orderUpdate.CustomOrderId,
            MarketId = orderUpdate.MarketId,
            RunnerId = orderUpdate.RunnerId,
            Side = orderUpdate.Side,
            Price = orderUpdate.Price,
            Size = orderUpdate.Size,
            PlacedAt = orderUpdate.PlacedAt,
        };
        DicOrders.Add(order.OrderId, order);

        // Fills that came before the order are applied first, so they keep arrival order.
        if (DicFills.Remove(order.OrderId, out List<StockTradeUpdate>? fills))
            foreach (StockTradeUpdate fill in fills)
                if (order.TradeUpdate(fill) is { } added)
                {
                    Calculate(added);
                    trades.Add(added);
                }
        return order;
    }
}
