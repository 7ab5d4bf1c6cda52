namespace GalmeLia.Stock.Markets;

/// <summary>
/// The stored form of a market book's state.
/// </summary>
public static class StockMarketBook
{
    /// <summary>No state known: the stored value of <see cref="StockMarketState.Closed"/>, member zero.</summary>
    public const int NoneState = (int)StockMarketState.Closed;
}
