namespace GalmeLia.Stock.Games;

/// <summary>
/// Unknown is zero, so an unset phase reads as unresolved rather than not started.
/// </summary>
public enum StockGamePhase
{
    /// The feed has not resolved it yet.
    Unknown = 0,

    NotStarted,

    FirstHalf,

    HalfTime,

    SecondHalf,

    ExtraTime,

    Penalties,

    /// <summary>
    /// A general live phase not split into halves.
    /// </summary>
    InPlay,

    Finished
}
