using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// One YES-or-NO leg of a Polymarket event.
/// </summary>
/// <param name="TokenId">CLOB outcome token id.</param>
/// <param name="Title">The leg's market question.</param>
/// <param name="Side">Which outcome the leg represents from the event's point of view.</param>
/// <param name="Prob">The leg's probability (= price) for its side, 0–1.</param>
public readonly record struct PolymarketLeg(string TokenId, string Title, StockSide Side, decimal Prob);
