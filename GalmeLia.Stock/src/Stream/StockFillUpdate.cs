namespace GalmeLia.Stock.Stream;

/// <summary>
/// A fill of one of our own orders, pushed apart from the order's status changes: the market,
/// order and runner it belongs to, and the trade itself.
/// </summary>
public sealed record StockFillUpdate
{
    public string MarketId { get; init; } = string.Empty;
    public required string OrderId { get; init; }
    public string RunnerId { get; init; } = string.Empty;
    public required StockTradeUpdate Trade { get; init; }
}
