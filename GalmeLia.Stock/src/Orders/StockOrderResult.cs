/*
 * The outcome of an order call: an optional order update, reject reason and code.
 */
using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock.Orders;

public sealed record StockOrderResult
{
    public StockOrderUpdate? Order { get; init; }
    public StockRejectReason? Reason { get; init; }
    public string? Code { get; init; }
}
