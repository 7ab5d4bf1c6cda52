namespace GalmeLia.Stock;

/// <summary>
/// Which market a filter selects
/// </summary>
public enum StockMarketKind
{
  /// <summary>
  /// A filter with no kind set selects MatchOdds, the default value.
  /// </summary>
  MatchOdds,
  Handicap,
  Totals,
  Winner,
  Other,
}

/// <summary>
/// Where a market is in its trading life
/// </summary>
public enum StockMarketState
{
  /// no longer listed for trading
  /// </summary>
  Closed,

  /// taking orders and publishing prices
  /// </summary>
  Open,

  /// listed but not trading - e.g. awaiting an in-play refresh
  /// </summary>
  Suspended,
}
