namespace GalmeLia.Stock.Orders;

/// One side of a two outcome market.
public enum StockSide
{
    /// <summary>
    /// Back and Lay are the two opposing sides of one market.
    /// </summary>
    Back,

    Lay
}
