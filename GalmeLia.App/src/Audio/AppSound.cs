namespace GalmeLia.App.Audio;

/// <summary>
/// Logical app sounds, one per platform notification event. The string value
/// is the asset base name before its per-language / per-scheme / per-theme
/// suffix.
/// </summary>
public enum AppSound
{
    /// <summary>Account balance reloaded (a top-up landed).</summary>
    FundsIn,

    /// <summary>A new order was placed.</summary>
    OrderPlaced,

    /// <summary>An order was matched / partially matched / closed.</summary>
    OrderMatched,

    /// <summary>An order was cancelled.</summary>
    OrderCancelled,

    /// <summary>An order failed to be placed.</summary>
    OrderFailed,

    /// <summary>The live feed lost its connection.</summary>
    Disconnected,

    /// <summary>Live scoreboard: a point was scored.</summary>
    ScorePoint,

    /// <summary>Live scoreboard: a set/game was won.</summary>
    ScoreSet,
}
