using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock;

/// <summary>
/// The single interface the station talks through. Everything above it —
/// orchestrator, GUI, console — is written once against this.
///
/// The orchestrator holds a list of these, each labelled by its own <see cref="Type"/>.
/// </summary>
public interface IStock : IDisposable
{
    /// <summary>
    /// Each adapter reports one fixed type; the orchestrator labels its list entries with it rather
    /// than branching on the adapter class.
    /// </summary>
    StockType Type { get; }

    /// True when the feed has the mechanism. The orchestrator gates buttons and controls on
    /// this.
    bool Supports(StockCapability capability);

    /// <see cref="Supports(StockCapability)"/>, for the per-order parameters a book removes
    /// or adds.
    bool Supports(StockOrderCapability capability);

    /// Returns true once login has succeeded.
    Task<bool> LoginAsync(CancellationToken ct = default);

    /// The navigation tree — feed-specific by design.
    Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default);

    /// One page of a list view.
    Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default);

    /// List the markets a filter matches, one page of them. A feed that does not list markets
    /// this way answers an empty page.
    Task<StockMarketPage> GetMarketsAsync(StockMarketFilter filter, CancellationToken ct = default) =>
        Task.FromResult(new StockMarketPage { Markets = [] });

    /// <summary>
    /// Browse every market in a named event, one section at a time: for a human choosing from a
    /// tree of markets, where GetNodesAsync pages through the tree.
    /// </summary>
    Task<IReadOnlyList<StockMarketSection>> GetSectionsAsync(string eventId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockMarketSection>>([]);

    /// One event by id.
    Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default);

    /// Core markets of one event.
    Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default);

    /// The visited market with its outcomes.
    Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default);

    /// Resolves the event a market id belongs to.
    Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default);

    Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default);
    /// <summary>
    /// Returns the same StockPriceUpdate shape that PriceUpdated pushes, so one handler can take
    /// both the pulled snapshot and later pushes.
    /// </summary>
    Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default);
    Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default);

    string GetCustomOrderId();

    Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default);

    Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default);

    /// One order by its id — pull-on-demand for detail views. Null when the order is not known.
    Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default);

    /// <summary>
    /// Pulled on demand, in the same StockOrderUpdate shape that OrderUpdated pushes.
    /// </summary>
    Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default);

    /// Open positions — one per held outcome. Empty when nothing is open.
    Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default);

    /// The account identity — null before login.
    StockAccount? Account { get; }

    /// Current balances — one row per currency the account holds. This is the pull
    /// on-demand path.
    Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default);

    /// Subscribe to the portfolio stream — balance pushes then arrive on
    /// <see cref="BalancesUpdated"/>.
    Task SubscribeBalancesAsync(CancellationToken ct = default);

    /// Balance refreshes.
    event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;

    /// The settled history of a market's orders.
    Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default);

    /// The account's trade log. <paramref name="limit"/> caps how many trades are taken.
    Task<IReadOnlyList<GalmeLia.Stock.Account.StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default);

    /// <summary>
    /// Recent trades on a market by anyone: the public tape a "last matched bets" window shows.
    /// `runnerId` restricts it to one runner; null asks for every runner, newest first up to `limit`.
    /// </summary>
    Task<IReadOnlyList<GalmeLia.Stock.Account.StockTrade>> GetMarketTradesAsync(
        string marketId, string? runnerId = null, int limit = 100, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<GalmeLia.Stock.Account.StockTrade>>([]);

    /// Settle a market's winning side; feeds without redemption, or stations without a key, answer
    /// <see cref="StockRedeemStatus.NotSupported"/> / <see cref="StockRedeemStatus.NoKey"/>.
    Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default);

    /// Visited markets only.
    Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default);

    /// <summary>
    /// Fed by the subscription opened through SubscribeMarketsAsync.
    /// </summary>
    event Action<StockPriceUpdate>? PriceUpdated;
    event Action<StockOrderUpdate>? OrderUpdated;
    /// <summary>
    /// Fills arrive as their own stream, apart from the order-status changes on OrderUpdated.
    /// </summary>
    event Action<StockFillUpdate>? FillUpdated;

    /// Lazy per-game subscription.
    Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default);
    /// <summary>
    /// Raised for games subscribed through SubscribeGamesAsync; updates classified as Other are
    /// dropped by the orchestrator.
    /// </summary>
    event Action<StockGameUpdate>? GameUpdated;

    /// Market link state.
    StockLink Link { get; }
    /// <summary>
    /// Raised on each transition; Link holds the current state for code that starts listening late.
    /// </summary>
    event Action<StockLink>? LinkChanged;
}
