namespace Betfair.Stock.Discovery;

/// <summary>
/// What a browse of the market tree is limited to: in-play only (or not), markets that turn in
/// play (or not), and the start-time window. Null leaves that criterion out.
/// </summary>
public sealed record BetfairBrowse(
    bool? InPlay,
    bool? TurnInPlay,
    DateTimeOffset From,
    DateTimeOffset To);

/// <summary>
/// The level under a sport: a competition, or for racing a country. Region is the competition's
/// region, or the country code itself.
/// </summary>
public sealed record BetfairGroup(
    string Id,
    string Name,
    string? Region,
    int MarketCount,
    bool IsCountry);
