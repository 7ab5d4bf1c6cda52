using GalmeLia.Stock.Prices;

namespace GalmeLia.Stock.Stream;

/// <summary>A new price ladder for one runner.</summary>
public sealed class StockTickChange {
    /// <summary>
    /// A class, not a record, so two changes compare by reference.
    /// </summary>
    public required string RunnerId { get; init; }
    public required StockLadder Ladder { get; init; }
}
