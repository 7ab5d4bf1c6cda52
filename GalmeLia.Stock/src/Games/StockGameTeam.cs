namespace GalmeLia.Stock.Games;

/// Which side an event is about, scoped to one game update.
public enum StockGameTeam
{
    /// <summary>
    /// None is member zero, for events tied to neither side.
    /// </summary>
    None,
    Home,
    Away,
}
