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

    // Names the callers use for the states above.
    Active = Open,
    Opened = Open,
    Complete = Closed,
    Unknown = Closed,
    StockMarket_NONE = Closed,
}
