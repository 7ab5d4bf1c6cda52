using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Stream;

/// <summary>A trade on a runner that is visible to every market participant.</summary>
public sealed record StockPublicTrade {
    /// <summary>
    /// Holds no market id; it is read with the MarketId of the StockPriceUpdate that lists it.
    /// </summary>
    public required string RunnerId { get; init; }
    public required StockSide Side { get; init; }
    public required decimal Price { get; init; }
    public required decimal Size { get; init; }
}
