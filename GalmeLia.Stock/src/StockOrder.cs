namespace GalmeLia.Stock;

/// an order placed with a gateway, as returned by placing, cancelling or
/// listing it
/// </summary>
public class StockOrder 
{
  #region Properties

  /// gateway market ID
  /// </summary>
  public string? MarketId { get; set; }

  /// gateway outcome ID
  /// </summary>
  public string? OutcomeId { get; set; }

  /// name of the market, for display
  /// </summary>
  public string? MarketName { get; set; }

  /// name of the event the market is in, for display
  /// </summary>
  public string? EventName { get; set; }

  /// name of the outcome, for display
  /// </summary>
  public string? OutcomeTitle { get; set; }

  /// URL of the outcome's icon
  /// </summary>
  public string? IconUrl { get; set; }

  /// gateway order ID
  /// </summary>
  public string BetId { get; set; } = string.Empty;

  /// when the order was placed
  /// </summary>
  public DateTimeOffset? PlacedAt { get; set; }

  /// where the order stands
  /// </summary>
  public StockOrderStatus Status { get; set; }

  /// which way the order backs or lays its outcome
  /// </summary>
  public StockSide Side { get; set; }

  /// decimal price the order is offered at
  /// </summary>
  public decimal Price { get; set; }

  /// how much the order risks
  /// </summary>
  public decimal Size { get; set; }

  /// average decimal price the matched part was achieved at
  /// </summary>
  public decimal? AvgPriceMatched { get; set; }

  /// portion matched
  /// </summary>
  public decimal? SizeMatched { get; set; }

  /// portion still resting
  /// </summary>
  public decimal? SizeRemaining { get; set; }

  /// portion cancelled
  /// </summary>
  public decimal? SizeCancelled { get; set; }

  /// gateway reject code, when the order could not be placed
  /// </summary>
  public string? RejectCode { get; set; }

  /// error message, when the order could not be placed
  /// </summary>
  public string? Error { get; set; }

  #endregion Properties
}
