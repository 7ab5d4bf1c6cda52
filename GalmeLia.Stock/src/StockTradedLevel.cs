namespace GalmeLia.Stock;

/// A price a market has actually matched at: what a bet could be calibrated or settled against
/// </summary>
public sealed class StockTradedLevel
{
  /// Gateway outcome ID
  /// </summary>
  public required string OutcomeId { get; init; }

  /// Decimal odds the volume matched at
  /// </summary>
  public decimal Price { get; init; }

  /// Money that matched at the price, summed across both sides
  /// </summary>
  public decimal Size { get; init; }
}
