namespace GalmeLia.Stock;

/// A trade against an order, as a venue's update reports it
/// </summary>
public sealed class StockOrderTrade
{
  /// Stable identifier for the match, for idempotency - where the venue supplies one
  /// </summary>
  public required string TradeId { get; init; }

  /// Which side of the trade the order takes
  /// </summary>
  public StockSide? Side { get; init; }

  /// Decimal odds the trade matched at
  /// </summary>
  public decimal Price { get; init; }

  /// How much of the order's risk the trade took
  /// </summary>
  public decimal Size { get; init; }

  /// What the venue charged for it - a value of 0 could mean free, or unknown
  /// </summary>
  public decimal Fee { get; init; }

  /// Whether the order made the market rather than hitting a resting order
  /// </summary>
  public bool IsMaker { get; init; }

  /// When the trade matched: absent where the venue does not say
  /// </summary>
  public DateTimeOffset? MatchedAt { get; init; }

  /// Whether `Fee` reports what the venue charged - off where the venue does not say
  /// </summary>
  public bool FeeKnown { get; init; } = true;
}
