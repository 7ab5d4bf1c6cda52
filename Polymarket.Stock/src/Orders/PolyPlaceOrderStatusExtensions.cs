using Polymarket.Net.Api.Enums;
using GalmeLia.Stock.Orders;

namespace Polymarket.Stock.Orders;

/// <summary>
/// The synchronous outcome of placing an order, which is narrower than the
/// order lifecycle: the venue answers once with where that attempt landed.
/// </summary>
public static class PolyPlaceOrderStatusExtensions
{
    /// <summary>
    /// Only the four states a placement can return are mapped. Anything else, including a value
    /// added later, throws ArgumentOutOfRangeException.
    /// </summary>
    public static StockOrderStatus ToStockStatus(this PolyPlaceOrderStatus status) => status switch
    {
        PolyPlaceOrderStatus.New       => StockOrderStatus.Active,
        PolyPlaceOrderStatus.Matched   => StockOrderStatus.Matched,
        PolyPlaceOrderStatus.Live      => StockOrderStatus.Live,
        PolyPlaceOrderStatus.Delayed   => StockOrderStatus.Active,
        _ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
    };
}
