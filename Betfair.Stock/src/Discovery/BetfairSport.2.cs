namespace Betfair.Stock.Discovery;

/// <summary>
/// A sport that Betfair runs markets on, identified
/// by its string id and described with the name and how many markets it has.
/// </summary>
/// <param name="Id">The string sport id.</param>
/// <param name="Name">The sport name.</param>
/// <param name="MarketCount">How many markets the sport runs.</param>
public sealed record BetfairSport(string Id, string Name, int MarketCount);

/// <summary>
/// The string sport ids Betfair uses for some well-known sports.
/// </summary>
public static class BetfairSportIds
{
    /// <summary>Soccer.</summary>
    public const string Soccer = "1";

    /// <summary>Tennis.</summary>
    public const string Tennis = "2";

    /// <summary>Horse Racing.</summary>
    public const string HorseRacing = "7";

    /// <summary>Greyhounds.</summary>
    public const string Greyhounds = "4339";

    /// <summary>True when <paramref name="id"/> is a racing sport, either horse racing or greyhounds.</summary>
    /// <param name="id">The string sport id.</param>
    public static bool IsRacing(string id) => id == HorseRacing || id == Greyhounds;
}
