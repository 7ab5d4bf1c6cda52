using Polymarket.Net.Api.Enums;
using GalmeLia.Stock.Orders;

namespace Polymarket.Stock.Orders;

/// <summary>
/// The side mapping lives once, at the boundary.
/// </summary>
public static class PolySideExtensions
{
    /// <summary>
    /// Only Sell maps to Sell. Every other value becomes Buy.
    /// </summary>
    public static StockSide ToStockSide(this PolySide side) => side switch
    {
        PolySide.Sell => StockSide.Sell,
        _ => StockSide.Buy
    };

    /// <summary>
    /// Same rule in reverse: anything but Sell is sent as Buy.
    /// </summary>
    public static PolySide ToPolySide(this StockSide side) => side switch
    {
        StockSide.Sell => PolySide.Sell,
        _ => PolySide.Buy
    };
}
