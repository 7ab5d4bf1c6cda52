namespace GalmeLia.Stock.Games;

/// What the orchestrator does with an update. Classification happens in the feed; the
/// orchestrator receives the verdict, not the raw types.
public enum StockGameKind
{
    /// Not for us — dropped (esports, unknown types).
    Other,

    /// <summary>
    /// Anything not Football or Tennis is classified Other by the feed and dropped.
    /// </summary>
    Football,

    Tennis,

    // Names the feeds use for the kinds above.
    Generic = Other,
    Soccer = Football,
    Sets = Tennis,
    SetsGames = Tennis,
}
