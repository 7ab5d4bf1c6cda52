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

    // Names the feeds use for the same three states.
    Dead = Down,
    Disconnected = Down,
    Closed = Down,
    Off = Down,
    Lost = Down,
    Offline = Down,
    Reconnecting = Connecting,
    Recovering = Connecting,
    Degraded = Connecting,
    Open = Up,
    Live = Up,
    Connected = Up,
    Ready = Up,
    On = Up,
}
