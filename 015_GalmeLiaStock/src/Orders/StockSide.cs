namespace GalmeLia.Stock.Orders;

/// Bet direction in the betting convention.
public enum StockSide
{
    /// <summary>
    /// Back is member zero and so the default side.
    /// </summary>
    Back,
    Lay,
}
