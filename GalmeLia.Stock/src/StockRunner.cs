namespace GalmeLia.Stock;

/// A runner in a market
/// </summary>
public class StockRunner 
{
  #region Properties

  /// runner's ID
  /// </summary>
  public required string Id { get; init; }

  /// runner's name
  /// </summary>
  public string? Title { get; init; }

  /// runner icon URL
  /// </summary>
  public string? IconUrl { get; init; }

  /// owning market
  /// </summary>
  public StockMarket Market { get; private set; }

  /// matched trades, newest first
  /// </summary>
  public IReadOnlyList<StockTrade> Trades => _trades;
  /// <summary>
  /// Newest first by MatchedAt; kept sorted on insert by Add, so readers never re-sort.
  /// </summary>
  readonly List<StockTrade> _trades = [];

  /// every order placed on this runner, keyed by order ID. Resting, matched,
  /// cancelled, failed and settled alike.
  /// </summary>
  /// <remarks>
  /// Held by reference and keyed by order ID rather than flattened to exposure
  /// numbers, so an order reported again replaces the one held instead of
  /// being counted twice.
  /// </remarks>
  public IReadOnlyCollection<StockOrder> Orders => _orders.Values;
  /// <summary>
  /// Keyed by the gateway order ID so Put replaces an order reported again rather than holding it
  /// twice.
  /// </summary>
  readonly Dictionary<string, StockOrder> _orders = [];

  /// orders that can still give exposure - resting or partially matched
  /// </summary>
  public IEnumerable<StockOrder> Resting => from o in _orders.Values
                                            where o.Status.IsLive() && o.SizeRemaining > 0
                                            select o;

  /// whether this market has any matched activity
  /// </summary>
  public bool HasTrades => _trades.Count > 0;

  /// profit/loss the matched trades alone produce
  /// </summary>
  public StockPnl Position => Market.Positions.Held (Id);

  /// the matched trades and resting orders together: what settling each way
  /// would pay once everything active has resolved
  /// </summary>
  public StockPnl Expected => Market.Positions.Expected (Id, Staged);

  /// What the position is worth closed at `price`: levelling it pays the same
  /// either way, so this is the guaranteed exit
  /// </summary>
  public decimal Green (decimal price) =>
    Market.Positions.Level (Position, price);

  /// which way to back or lay the runner at `price`, and how much, to level
  /// the position
  /// </summary>
  public (StockSide Side, decimal Size) Hedge (decimal price) =>
    Market.Positions.Hedge (Position, price);

  #endregion Properties

  #region Methods

  #region Public

  /// attach the owning market
  /// </summary>
  internal void Attach(StockMarket market)
  {
    // Market is unset until this runs, and Position, Expected, Green and Hedge all read through
    // it.
    Market = market;
  }

  /// store a trade, keeping newest-first order
  /// </summary>
  internal void Add (StockTrade trade)
  {
    // A trade with no match time sorts as the oldest possible, so it lands after every timed
    // trade.
    var at = trade.MatchedAt ?? DateTimeOffset.MinValue;
    var i = 0;
    // The >= walks past trades with an equal time, so a later arrival at the same instant goes
    // behind them: ties keep arrival order.
    while (i < _trades.Count
      && (_trades [i].MatchedAt ?? DateTimeOffset.MinValue) >= at)
      i++;
    _trades.Insert (i, trade);
  }

  /// store or replace an order, keyed by its gateway order ID
  /// </summary>
  internal void Put (string key, StockOrder order) =>
    _orders [key] = order;

  /// whether an order is already held for the key
  /// </summary>
  internal bool Knows (string key) =>
    _orders.ContainsKey (key);

  /// drop every trade, order and held level, e.g. when the market closes
  /// </summary>
  internal void Clear ()
  {
    // Trades, orders and the book's levels are dropped together so no held level outlives the
    // orders that placed it.
    _trades.Clear ();
    _orders.Clear ();
    Book.Clear ();
  }

  /// a fill per matched trade, for the position book
  /// </summary>
  internal IReadOnlyList<StockPositionLeg> MatchedLegs () =>
    [.. _trades.Select (t => new StockPositionLeg
    {
      Side = t.Side,
      Price = t.Price,
      Size = t.Size,
      Fee = t.Fee,
    })];

  /// a fill per live or partly matched order's unfilled remainder
  /// </summary>
  internal IReadOnlyList<StockPositionLeg> RestingLegs () =>
    [.. Resting.Select (o => new StockPositionLeg
    {
      Side = o.Side,
      Price = o.Price,
      Size = o.SizeRemaining ?? 0m,
    })];

  #endregion Public

  #endregion Methods

  /// <summary>
  /// Levels held for this runner; Clear empties it with the trades and orders.
  /// </summary>
  public StockBook Book { get; } = new StockBook();

  /// <summary>
  /// Legs proposed but not yet placed, counted into `Expected`
  /// </summary>
  public IReadOnlyList<StockPositionLeg> Staged { get; set; } = [];
}
