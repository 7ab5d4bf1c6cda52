/*
 * Implements the venue interface in memory so the market-cache and model tests can run without a
 * network. Lookups answer only for event e1 and market m1. The tests fill the public order
 * history, the per-order account replies and a failure switch before calling the manager. Read
 * counters then show how often, and for which orders, the manager went back to the venue. Push and
 * SetLink raise the stream events by hand, so a test decides exactly when order, price, fill and
 * link changes reach subscribers, while browse, price, placement, balance and trade-history reads
 * throw NotSupportedException.
 */
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Tests.StockModel;

/// <summary>
/// A venue in memory for the market cache: one event "e1" with market "m1" (runners r1, r2), an
/// order history and an account state per order that the tests set.
/// </summary>
internal sealed class FakeStock : BetStock, IStock
{
    /// <summary>
    /// Source for GetOrderHistoryAsync, filtered there by market id; a test adds to it before the
    /// manager first loads the market.
    /// </summary>
    public List<StockOrderUpdate> History { get; } = [];
    /// <summary>
    /// Replies for GetOrderAsync keyed by order id; an id with no entry reads as null.
    /// </summary>
    public Dictionary<string, StockOrderUpdate> OnAccount { get; } = [];
    /// <summary>
    /// Counts every GetOrderHistoryAsync call, the ones that throw included, so a test can tell a
    /// single load from a retry.
    /// </summary>
    public int HistoryReads { get; private set; }
    /// <summary>
    /// Every id passed to GetOrderAsync, in call order, duplicates kept.
    /// </summary>
    public List<string> OrderReads { get; } = [];
    /// <summary>
    /// When set, GetOrderHistoryAsync throws HttpRequestException after the read has been counted.
    /// </summary>
    public bool FailHistory { get; set; }

    public StockType Type => StockType.Replay;
    public bool Supports(StockCapability capability) => false;
    public bool Supports(StockOrderCapability capability) => false;
    public Task<bool> LoginAsync(CancellationToken ct = default) => Task.FromResult(true);
    public Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default) => throw new NotSupportedException();
    public Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default) => throw new NotSupportedException();
    /// <summary>
    /// Only e1 is known; any other id yields null.
    /// </summary>
    public Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default) =>
        Task.FromResult<StockEvent?>(eventId == "e1" ? new StockEvent { Id = "e1", Name = "A v B" } : null);
    public Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockMarket>>([Market(stockEvent)]);
    public Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockMarket?>(marketId == "m1" ? Market(stockEvent) : null);
    /// <summary>
    /// Every market id resolves to event e1, whatever its value.
    /// </summary>
    public override Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default) => GetEventAsync("e1", ct);
    public Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default) => throw new NotSupportedException();
    public Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default) => throw new NotSupportedException();
    public Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default) => throw new NotSupportedException();
    public Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default) => throw new NotSupportedException();
    public Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default) => throw new NotSupportedException();
    public Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default)
    {
        OrderReads.Add(orderId);
        return Task.FromResult(OnAccount.GetValueOrDefault(orderId));
    }
    public Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default) => throw new NotSupportedException();
    public StockAccount? Account => null;
    public Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default) => throw new NotSupportedException();
    public Task SubscribeBalancesAsync(CancellationToken ct = default) => Task.CompletedTask;
    public Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default)
    {
        HistoryReads++;
        if (FailHistory) throw new HttpRequestException("history down");
        // The matches are copied into a new list, so later changes to History leave a result
        // already handed out unchanged.
        return Task.FromResult<IReadOnlyList<StockOrderUpdate>>([.. History.Where(o => o.MarketId == marketId)]);
    }
    public Task<IReadOnlyList<GalmeLia.Stock.Account.StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default) => throw new NotSupportedException();
    public Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default) => Task.CompletedTask;
    public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default) => Task.CompletedTask;
    /// <summary>
    /// Starts Up; SetLink is its only writer.
    /// </summary>
    public StockLink Link { get; private set; } = StockLink.Up;
    public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;
    public event Action<StockPriceUpdate>? PriceUpdated;
    public event Action<StockOrderUpdate>? OrderUpdated;
    public event Action<StockFillUpdate>? FillUpdated;
    public event Action<StockGameUpdate>? GameUpdated;
    public event Action<StockLink>? LinkChanged;
    public void Dispose() { }

    /// <summary>
    /// Each Push raises its event synchronously on the caller's thread and does nothing when no one
    /// subscribes.
    /// </summary>
    public void Push(StockOrderUpdate update) => OrderUpdated?.Invoke(update);
    public void Push(StockPriceUpdate update) => PriceUpdated?.Invoke(update);
    public void Push(StockFillUpdate update) => FillUpdated?.Invoke(update);
    /// <summary>
    /// Link is stored before LinkChanged is raised, so a handler reading Link sees the new value;
    /// raising Up while already Up still fires the event.
    /// </summary>
    public void SetLink(StockLink link) { Link = link; LinkChanged?.Invoke(link); }

    /// <summary>
    /// Builds a new market on each call, adding r2 before r1, so a test expecting r1 first checks
    /// ordering by SortPriority rather than insertion order.
    /// </summary>
    public static StockMarket Market(StockEvent stockEvent)
    {
        var market = new StockMarket(stockEvent) { Id = "m1", Name = "Match Odds", State = StockMarketState.Open };
        market.AddRunners([new StockRunner(market) { Id = "r2", SortPriority = 1 }, new StockRunner(market) { Id = "r1", SortPriority = 0 }]);
        return market;
    }

    /// <summary>
    /// An order on m1/r1 backing 10 at 3, placed at time 1000; the status may be null, and any
    /// trades given are carried on it.
    /// </summary>
    public static StockOrderUpdate Order(string id, StockOrderStatus? status, params StockTradeUpdate[] trades) => new()
    {
        OrderId = id, MarketId = "m1", RunnerId = "r1", Side = StockSide.Back, Status = status,
        Price = 3m, Size = 10m, PlacedAt = 1_000, Trades = trades,
    };

    /// <summary>
    /// A back trade, by default at 3 and time 2000; passing the same id twice lets a test check
    /// that a repeated trade is counted once.
    /// </summary>
    public static StockTradeUpdate Trade(string id, decimal size, decimal price = 3m, long at = 2_000) => new()
    {
        TradeId = id, Side = StockSide.Back, Price = price, Size = size, MatchedAt = at,
    };
}
