/*
 * An immutable record of one fill against an order, identified by TradeId. StockOrder counts each
 * TradeId once and adds its price and size into the order's matched totals.
 */
namespace GalmeLia.Stock.Orders;

public class StockTrade
{
    public required string TradeId { get; init; }
    public required string OrderId { get; init; }
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    public required StockSide Side { get; init; }
    public required decimal Price { get; init; }
    public required decimal Size { get; init; }
    public decimal? Fee { get; init; }
    public bool? IsMaker { get; init; }
    public required long MatchedAt { get; init; }
}
