using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>ComplementId names the twin outcome so the market can mirror trades, orders and staged legs onto it.</summary>
public sealed class PolymarketRunner : StockRunner
{
    /// <summary>
    /// Null or empty means no twin, and nothing is mirrored.
    /// </summary>
    public string? ComplementId { get; init; }
}
