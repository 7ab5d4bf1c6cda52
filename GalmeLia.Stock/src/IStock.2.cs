namespace GalmeLia.Stock;

/// A source of stock games
/// </summary>
public interface IStock
{
  #region  Authentication

  /// authenticate against the source
  /// </summary>
  /// <param name="ct">An optional cancellation token</param>
  public Task<bool> LoginAsync (CancellationToken ct = default);

  /// <summary>
  /// The accounts available, where the source supplies balances. Empty where
  /// it does not.
  /// </summary>
  public Task<IReadOnlyList<StockBalance>> GetBalancesAsync (
    CancellationToken ct = default);

  #endregion Authentication

  #region Market Data

  /// <summary>
  /// Account the session is holding
  /// </summary>
  public StockAccount Account { get; }

  /// browse the market tree, one page of it
  /// </summary>
  public Task<StockNodePage> GetNodesAsync (
    StockMarketFilter filter, CancellationToken ct = default);

  /// list the markets a filter matches, one page of them
  /// </summary>
  public Task<StockMarketPage> GetMarketsAsync (
    StockMarketFilter filter, CancellationToken ct = default);

  /// the market's definition: scale, live state, event
  /// </summary>
  public Task<StockMarket> GetMarketAsync (
    string marketId, CancellationToken ct = default);

  /// <summary>
  /// The venue's complete priceable ladder for a market
  /// </summary>
  public Task<StockLadder> GetLadderAsync (
    string marketId, CancellationToken ct = default);

  /// <summary>
  /// Current prices for a market (at minimum, back and lay quotes per outcome)
  /// </summary>
  public Task<StockPriceUpdate> GetBookAsync (
    string marketId, CancellationToken ct = default);

  /// <summary>
  /// Every price a market has actually matched at. Empty where the venue does
  /// not report volume at all, so absence is "unknown", never "nothing traded".
  /// </summary>
  /// <remarks>
  /// Separate from the book on purpose: the ladder only holds anyone's quotes,
  /// not what has traded. Anything that needs to know what a price has really
  /// done consults this rather than inferring trading activity from what is
  /// possible.
  /// </remarks>
  public Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync (
    string marketId, CancellationToken ct = default);

  /// browse every market in a named event, one section at a time
  /// </summary>
  /// <remarks>
  /// For a human choosing from a tree of markets. Not the same thing as
  /// `GetNodesAsync`, which pages through the tree rather than listing an
  /// event's markets.
  /// </remarks>
  public Task<IReadOnlyList<StockMarketSection>> GetSectionsAsync (
    string eventId, CancellationToken ct = default);

  #endregion Market Data

  #region Orders

  /// <summary>
  /// Place an order for an outcome, in the common odds format
  /// </summary>
  public Task<StockOrder> PlaceOrderAsync (StockOrderRequest request, CancellationToken ct = default);

  /// <summary>
  /// Cancel an order by its gateway ID
  /// </summary>
  public Task<StockOrder> CancelOrderAsync (string orderId, CancellationToken ct = default);

  /// <summary>
  /// The account's current state of an order by its gateway ID
  /// </summary>
  /// <remarks>
  /// The order's state on the account itself, where the others return what
  /// a single answer - a placement, a cancel refusal, a page of resting orders -
  /// happens to carry. A cancellation's answer can report an order as refused or
  /// resting when the account has since held it cancelled, matched or lost; a
  /// connector that abandons what it put on the account checks with this rather
  /// than trust those answers.
  /// </remarks>
  public Task<StockOrder> GetOrderAsync (string orderId, CancellationToken ct = default);

  /// <summary>
  /// The account's orders that are still open
  /// </summary>
  public Task<IReadOnlyList<StockOrder>> GetOpenOrdersAsync (CancellationToken ct = default);

  /// <summary>
  /// The account's current positions, before a gateway's own fee is taken off
  /// at settlement
  /// </summary>
  public Task<IReadOnlyList<StockPosition>> GetPositionsAsync (CancellationToken ct = default);

  /// <summary>
  /// The account's last matched orders, most recent first
  /// </summary>
  /// <remarks>
  /// `limit` is how many to ask for - not a page a caller walks with a cursor.
  /// </remarks>
  public Task<IReadOnlyList<StockTrade>> GetTradeHistoryAsync (
    int limit = 100, CancellationToken ct = default);

  /// <summary>
  /// Recent trades on a market by anyone: the public tape a "last matched
  /// bets" window shows
  /// </summary>
  /// <remarks>
  /// What the venue's market-activity endpoint reports - the same match
  /// rows the trade history does, scoped to the whole venue rather than
  /// this account's orders. `outcomeId` restricts it to one outcome;
  /// `null` asks for every outcome on the market, newest first
  /// either way up to `limit`.
  /// </remarks>
  public Task<IReadOnlyList<StockTrade>> GetMarketTradesAsync (
    string marketId, string? outcomeId = null, int limit = 100,
    CancellationToken ct = default);

  #endregion Orders

  #region Live Data

  /// <summary>
  /// Ask for price updates on the given markets
  /// </summary>
  public Task SubscribeMarketsAsync (
    IReadOnlyCollection<string> marketIds, CancellationToken ct = default);

  /// <summary>
  /// Raised for each price message the gateway pushes
  /// </summary>
  public event Action<StockPriceUpdate>? PriceUpdated;

  /// <summary>
  /// Raised for each order status change the gateway pushes
  /// </summary>
  public event Action<StockOrderUpdate>? OrderUpdated;

  /// <summary>
  /// Ask for live score and timing updates on the given games
  /// </summary>
  public Task SubscribeGamesAsync (
    IReadOnlyCollection<string> gameIds, CancellationToken ct = default);

  /// <summary>
  /// Raised for each game state change the gateway pushes
  /// </summary>
  public event Action<StockGameUpdate>? GameUpdated;

  /// <summary>
  /// Raised when a venue's connection changes state - down, connecting or up
  /// </summary>
  /// <remarks>
  /// A source with no connection to report simply never raises it, and
  /// a caller that wants to know treats the source as up.
  /// </remarks>
  public event Action<StockLinkStatus>? LinkChanged;

  #endregion Live Data
}
