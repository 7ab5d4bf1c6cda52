/*
 * Immutable record filled through init; the required members must be set when it is created, while
 * fee and maker flag may stay null.
 */
using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Stream;

/// <summary>A fill of one of our own orders.</summary>
public sealed record StockTradeUpdate {
    public required string TradeId { get; init; }
    public required StockSide Side { get; init; }
    public required decimal Price { get; init; }
    public required decimal Size { get; init; }
    public decimal? Fee { get; init; }
    public bool? IsMaker { get; init; }
    public required long MatchedAt { get; init; }
}
