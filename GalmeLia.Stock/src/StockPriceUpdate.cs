namespace GalmeLia.Stock;

/// <summary>
/// A price message from a venue
/// </summary>
/// <remarks>
/// Carried in the common shape rather than as venue-native identifiers, so a second
/// venue can implement the same surface.
/// </remarks>
public sealed class StockPriceUpdate
{
  /// Gateway market ID
  /// </summary>
  public required string MarketId { get; init; }

  /// Whether the levels replace the book rather than change it
  /// </summary>
  public bool IsSnapshot { get; init; }

  /// Changed levels, where the venue reports them
  /// </summary>
  public IReadOnlyList<StockPriceLevel> Levels { get; init; } = [];

  /// Last traded figure, where the venue reports one
  /// </summary>
  public StockLastTrade? LastTrade { get; init; }
}
