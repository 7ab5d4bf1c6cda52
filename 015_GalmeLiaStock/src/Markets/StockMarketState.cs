namespace GalmeLia.Stock.Markets;

/// State of a market, read from the feed's own reports.
public enum StockMarketState
{
    /// <summary>
    /// Closed is member zero, so an unset state reads as Closed, not Open.
    /// </summary>
    Closed,
    Open,
    Suspended,
}
