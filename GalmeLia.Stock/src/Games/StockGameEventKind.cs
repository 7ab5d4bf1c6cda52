namespace GalmeLia.Stock.Games;

/// Closed enum the orchestrator reads — categories, not presentation.
public enum StockGameEventKind
{
    /// <summary>
    /// Other is member zero, so an unset kind reads as Other.
    /// </summary>
    Other,
    KickOff,
    Goal,
    Penalty,
    OwnGoal,
    YellowCard,
    RedCard,
    HalfTime,
    SecondHalf,
    FullTime,
}
