using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>
/// Stock event with the league its titles are prefixed with.
/// </summary>
public sealed class PolymarketEvent : StockEvent
{
    /// <summary>The league prefix stripped from event and market titles.</summary>
    public string? League { get; init; }
}
