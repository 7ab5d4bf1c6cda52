namespace Betfair.Stock.Discovery;

/// <summary>
/// Betfair's identifiers for the sports it starts with — ids held as text, exactly as the
/// exchange sends them, so nothing is converted on the way through.
/// </summary>
public static class BetfairSportIds
{
    /// <summary>Soccer — sport id 1.</summary>
    public const string Soccer = "1";

    /// <summary>Tennis — sport id 2.</summary>
    public const string Tennis = "2";

    /// <summary>Horse racing — sport id 7.</summary>
    public const string HorseRacing = "7";

    /// <summary>Greyhounds — sport id 4339.</summary>
    public const string Greyhounds = "4339";

    /// <summary>
    /// Whether an id is one of the racing sports — horses or greyhounds.
    /// </summary>
    public static bool IsRacing(string id) => id == HorseRacing || id == Greyhounds;
}
