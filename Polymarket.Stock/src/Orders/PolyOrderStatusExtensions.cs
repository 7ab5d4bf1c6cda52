using Polymarket.Net.Api.Enums;
using GalmeLia.Stock.Orders;

namespace Polymarket.Stock.Orders;

/// <summary>
/// Maps the venue's order states onto the stock order lifecycle. An unknown
/// venue state throws rather than falling through.
/// </summary>
public static class PolyOrderStatusExtensions
{
    /// <summary>
    /// Both spellings, Cancelled and Canceled, map to Cancelled. Any value not listed throws, so a
    /// new venue state fails loudly here instead of being read as some other state.
    /// </summary>
    public static StockOrderStatus ToStockStatus(this PolyOrderStatus status) => status switch
    {
        PolyOrderStatus.New       => StockOrderStatus.Active,
        PolyOrderStatus.Matched   => StockOrderStatus.Matched,
        PolyOrderStatus.Live      => StockOrderStatus.Live,
        PolyOrderStatus.Delayed   => StockOrderStatus.Active,
        PolyOrderStatus.Cancelled => StockOrderStatus.Cancelled,
        PolyOrderStatus.Canceled  => StockOrderStatus.Cancelled,
        _ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
    };
}
