/*
 * Maps Back to Lay and every other side to Back.
 */
namespace GalmeLia.Stock.Orders;

public static class StockSideExtensions
{
    public static StockSide Opposite(this StockSide side) =>
        side == StockSide.Back ? StockSide.Lay : StockSide.Back;
}
