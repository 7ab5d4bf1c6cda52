namespace GalmeLia.Stock;

/// The most recent trade as the venue reports it
/// </summary>
public sealed class StockLastTrade
{
  /// Gateway outcome ID: empty where the venue reports whole-of-market trades
  /// </summary>
  public required string OutcomeId { get; init; }

  /// Which side of the trade
  /// </summary>
  public required StockSide Side { get; init; }

  /// Decimal odds the trade printed at
  /// </summary>
  public decimal Price { get; init; }

  /// How much it risked
  /// </summary>
  public decimal Size { get; init; }
}
