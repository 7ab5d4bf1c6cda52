namespace GalmeLia.Stock;

/// A level as a venue's price message reports it
/// </summary>
public sealed class StockPriceLevel
{
  /// Gateway outcome ID
  /// </summary>
  public required string OutcomeId { get; init; }

  /// Which side of the ladder the level is on
  /// </summary>
  public required StockSide Side { get; init; }

  /// Decimal odds of the level
  /// </summary>
  public decimal Price { get; init; }

  /// Size resting at it: 0 where the venue does not report sizes
  /// </summary>
  public decimal Size { get; init; }
}
