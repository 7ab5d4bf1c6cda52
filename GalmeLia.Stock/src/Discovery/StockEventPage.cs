/*
 * Carries one page of stock events and an optional token for the following page.
 */
using GalmeLia.Stock.Markets;

namespace GalmeLia.Stock.Discovery;

public sealed class StockEventPage
{
  public required IReadOnlyList<StockEvent> Events { get; init; }
  public string? NextPageToken { get; init; }
}
