using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock;

/// <summary>
/// A change in a gateway's connection state, with the gateway's own account of it.
/// </summary>
/// <remarks>
/// A source that keeps a link alive may also report why it changed in `Detail`,
/// which the gateway writes for its own callers to read.
/// </remarks>
public sealed class StockLinkStatus
{
  /// What the gateway is reporting
  /// </summary>
  public required StockLink State { get; init; }

  /// Why it changed, in the gateway's own reporting - absent when it did not say
  /// </summary>
  public string? Detail { get; init; }

  /// A stream that is down will never report new prices: anything keyed off the
  /// arrival of updates has to look here instead
  /// </summary>
  public bool IsDown => State == StockLink.Down;
}
