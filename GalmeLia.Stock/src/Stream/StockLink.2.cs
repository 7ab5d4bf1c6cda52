namespace GalmeLia.Stock.Stream;

/// Whether one feed from the stock is connected.
public enum StockLink
{
    /// <summary>
    /// Connecting sits between Down and Up while a feed is being established.
    /// </summary>
    Down,

    Connecting,

    Up
}
