namespace GalmeLia.Stock;

/// <summary>
/// A venue's full set of priceable levels.
/// </summary>
/// <remarks>
/// Real venues do not share one scale. A price scale is discrete and market-dependent, and a
/// hardcoded version is always the wrong level at one end of it: it forbids a price the venue
/// will accept, or quotes one the venue rejects.
///
/// The scale is the market's, not the venue's, so the ladder carries the market it is for.
/// </remarks>
public sealed class StockLadder
{
  /// <summary>
  /// A ladder of the given prices for a market, sorted ascending
  /// </summary>
  public StockLadder (string marketId, IEnumerable<decimal> prices)
  {
    MarketId = marketId;
    // Duplicate prices stay in the array, but the index keeps the last position of each.
    _prices = [.. prices.OrderBy (p => p)];
    _index = new (_prices.Length);
    for (var i = 0; i < _prices.Length; i++)
      _index [_prices [i]] = i;
  }

  /// The market this scale belongs to: the same gateway can list markets with different scales
  /// </summary>
  public string MarketId { get; }

  /// The accepted prices, ascending
  /// </summary>
  public IReadOnlyList<decimal> Prices => _prices;
  readonly decimal[] _prices;

  readonly Dictionary<decimal, int> _index;

  /// Number of priceable levels
  /// </summary>
  public int Count => _prices.Length;

  /// Position of a price in the ladder, or -1 when it is not one of them
  /// </summary>
  public int IndexOf (decimal price)
  {
    return _index.TryGetValue (price, out var i) ? i : -1;
  }

  /// The price at an index, or null outside the ladder rather than a guess: a stepper that runs
  /// past either end has nowhere valid to go.
  /// </summary>
  public decimal? At (int index)
  {
    // Index checks are bounds-only; a negative or past-the-end index gives null.
    return index < 0 || index >= _prices.Length ? null : _prices [index];
  }

  /// The price a number of steps from here, signed, or null when either end is off the ladder
  /// </summary>
  public decimal? GetNext (decimal price, int steps)
  {
    var i = IndexOf (price);
    // An off-ladder starting price gives null, even when steps is 0.
    if (i < 0) return null;

    var j = i + steps;
    return j < 0 || j >= _prices.Length ? null : _prices [j];
  }

  /// Nearest accepted price to an off-ladder one, in the side's favour: a backer priced up,
  /// a layer priced down, so snapping never undercuts what a formula asked for
  /// </summary>
  public decimal Snap (decimal price, StockSide side)
  {
    // An empty ladder returns the price unchanged, which may not be one the venue accepts.
    if (_prices.Length == 0) return price;

    if (side == StockSide.Back)
    {
      // Back takes the first price at or above; above the top it falls back to the highest price,
      // which is below the one asked for.
      foreach (var p in _prices)
        if (p >= price) return p;
      return _prices [_prices.Length - 1];
    }

    // Lay takes the last price at or below; under the bottom it falls back to the lowest price,
    // which is above the one asked for.
    for (var i = _prices.Length - 1; i >= 0; i--)
      if (_prices [i] <= price) return _prices [i];
    return _prices [0];
  }

  /// Decimal places a price needs to render distinctly here.
  /// </summary>
  /// <remarks>
  /// A fixed two places collapses a tick scale's dense end - 2.00, 2.01 and 2.02 all to "2.00" - so
  /// stepping off a price and re-entering it looks like a bug until the delta is shown.
  /// Decided by the spacing at that index rather than the venue: the same scale is dense near
  /// 1.01 and coarse out in the tens, so one figure for the whole ladder is wrong at one end.
  /// </remarks>
  public int DecimalsAt (int index)
  {
    // Off the ladder, two places are used.
    if (index < 0 || index >= _prices.Length)
      return 2;

    // The smaller of the gaps to either neighbour decides; a one-price ladder keeps MaxValue and
    // shows 2 places.
    var gap = decimal.MaxValue;
    if (index > 0)
      gap = _prices [index] - _prices [index - 1];
    if (index + 1 < _prices.Length)
    {
      var next = _prices [index + 1] - _prices [index];
      if (next < gap) gap = next;
    }

    // Example: a gap of 0.01 gives 2 places and 0.005 gives 3; anything under 0.00001 shows 6.
    for (var d = 2; d < 6; d++)
      if (gap >= Step (d)) return d;
    return 6;
  }

  static decimal Step (int decimals) => decimals switch
  {
    2 => 0.01m,
    3 => 0.001m,
    4 => 0.0001m,
    5 => 0.00001m,
    _ => 0.000001m,
  };
}
