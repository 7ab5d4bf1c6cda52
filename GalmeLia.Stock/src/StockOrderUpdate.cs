namespace GalmeLia.Stock;

/// An order status change pushed by a stream
/// </summary>
public sealed class StockOrderUpdate
{
  /// Gateway order ID
  /// </summary>
  public required string OrderId { get; init; }

  /// Gateway market ID: absent where the venue does not specify one
  /// </summary>
  public string? MarketId { get; init; }

  /// Gateway outcome ID: absent where the venue does not specify one
  /// </summary>
  public string? OutcomeId { get; init; }

  /// Which side the order takes
  /// </summary>
  public StockSide? Side { get; init; }

  /// Where it stands now
  /// </summary>
  public required StockOrderStatus Status { get; init; }

  /// Decimal odds it is offered at
  /// </summary>
  public decimal Price { get; init; }

  /// How much it risks
  /// </summary>
  public decimal Size { get; init; }

  /// Portion still resting
  /// </summary>
  public decimal SizeRemaining { get; init; }

  /// Matches against the order reported with the change
  /// </summary>
  public IReadOnlyList<StockOrderTrade> Trades { get; init; } = [];
}
