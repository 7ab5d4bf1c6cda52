namespace GalmeLia.Stock.Orders;

/// Bet direction in the betting convention.
public enum StockSide
{
    /// <summary>
    /// Back is member zero and so the default side.
    /// </summary>
    Back,
    Lay,

    // Names the venues use for the same two sides: buying a share backs it, selling lays it.
    Buy = Back,
    Bid = Back,
    BUY = Back,
    Sell = Lay,
    SELL = Lay,
}
