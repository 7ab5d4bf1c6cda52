namespace GalmeLia.Stock.Games;

/// Match phase from the feed's own status.
public enum StockGamePhase
{
    /// <summary>
    /// Unknown is member zero, the default for an unset phase.
    /// </summary>
    Unknown,
    NotStarted,
    FirstHalf,
    HalfTime,
    SecondHalf,
    ExtraTime,
    Penalties,
    InPlay,
    Finished,

    // Names the feeds use for the phases above.
    Scheduled = NotStarted,
    PreMatch = NotStarted,
    InProgress = InPlay,
    Live = InPlay,
    Final = Finished,
    Concluded = Finished,
    Ended = Finished,
}
