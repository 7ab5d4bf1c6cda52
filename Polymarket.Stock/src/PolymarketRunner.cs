using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// One token of a Polymarket CLOB market, with the id of the binary token its
/// complementary prices derive from.
/// </summary>
public sealed class PolymarketRunner : StockRunner
{
    /// <summary>
    /// Opposite and StagedFor look this up; empty means nothing is mirrored or folded.
    /// </summary>
    public string ComplementId { get; init; }   // empty when the market is not binary.
}
