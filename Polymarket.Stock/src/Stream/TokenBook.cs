namespace Polymarket.Stock.Stream;

/// <summary>The book of one outcome token, kept as prob-keyed sorted maps; the maps are ascending, so the last key is the highest prob.</summary>
internal sealed class TokenBook
{
    /// <summary>Bids, ascending by prob — last is the best bid.</summary>
    public readonly SortedDictionary<decimal, decimal> Bids = new();

    /// <summary>Asks, ascending by prob — first is the best ask.</summary>
    public readonly SortedDictionary<decimal, decimal> Asks = new();
}
