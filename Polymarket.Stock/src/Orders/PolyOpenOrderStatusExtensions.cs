using GalmeLia.Stock.Orders;
using PolyEnums = Polymarket.Net.Api.Enums;

namespace Polymarket.Stock.Orders;

/// <summary>Maps a <see cref="PolyEnums.PolyOpenOrderStatus"/> to the shared <see cref="StockOrderStatus"/>.</summary>
public static class PolyOpenOrderStatusExtensions
{
    /// <summary>Converts a Polymarket open-order status to the shared stock-order status.</summary>
    public static StockOrderStatus ToStockStatus(this PolyEnums.PolyOpenOrderStatus status) => status switch
    {
        PolyEnums.PolyOpenOrderStatus.Live     => StockOrderStatus.Live,
        PolyEnums.PolyOpenOrderStatus.Matched  => StockOrderStatus.Filled,
        PolyEnums.PolyOpenOrderStatus.CanceledMarketResolved => StockOrderStatus.Canceled,
        PolyEnums.PolyOpenOrderStatus.Canceled => StockOrderStatus.Canceled,
        PolyEnums.PolyOpenOrderStatus.Unmatched => StockOrderStatus.Expired,
        _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
    };
}
