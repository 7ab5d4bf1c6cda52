namespace GalmeLia.Stock.Stream;

/// State of a feed's market link.
public enum StockLink
{
    /// <summary>
    /// Down is member zero, so a fresh link reads as Down.
    /// </summary>
    Down,
    Connecting,
    Up,
}
