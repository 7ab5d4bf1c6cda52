using BetSx.Net.Api;
using BetSx.Net.Api.Enums;
using GalmeLia.Stock.Orders;

namespace BetSx.Stock.Orders;

/// <summary>
/// Projects an SX order's status and inactive reason onto the common order status.
/// </summary>
internal static class SxOrderExtensions
{
    /// <summary>
    /// The common status for this SX order.
    /// </summary>
    public static StockOrderStatus ToStockStatus(this SxOrder order) =>
        order.Status == SxOrderStatus.Active ? StockOrderStatus.Active :
        order.Status == SxOrderStatus.Settled ? StockOrderStatus.Settled :
        order.InactiveReason == SxInactiveReason.Cancelled ? StockOrderStatus.Cancelled :
        order.InactiveReason == SxInactiveReason.Filled ? StockOrderStatus.Filled :
        StockOrderStatus.Void;
}
