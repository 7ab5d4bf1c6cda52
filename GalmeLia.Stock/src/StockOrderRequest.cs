namespace GalmeLia.Stock;

/// what to place an order for, in the common odds format
/// </summary>
/// <remarks>
/// The price here is decimal odds however the gateway quotes it natively.
/// </remarks>
public sealed class StockOrderRequest
{
  /// gateway market ID
  /// </summary>
  public required string MarketId { get; init; }

  /// gateway outcome ID
  /// </summary>
  public required string OutcomeId { get; init; }

  /// which way the outcome is being backed or laid
  /// </summary>
  public required StockSide Side { get; init; }

  /// decimal price the order is offered at
  /// </summary>
  public required decimal Price { get; init; }

  /// how much to risk: the backer's stake, or the layer's liability
  /// </summary>
  public required decimal Size { get; init; }

  /// caller's reference for the order, echoed back where the gateway keeps one
  /// </summary>
  public string? Reference { get; init; }

  /// keep what has not matched on the ladder once the market goes in play
  /// </summary>
  public bool KeepInPlay { get; init; }
}
