namespace BetSx.Stock.Discovery;
/// <summary>A sport — the exchange's top-level grouping (NHL, NFL…).</summary>
public sealed record BetSxSport(int Id, string Name);
/// <summary>A league under a sport.</summary>
public sealed record BetSxLeague(string Id, string Name, IReadOnlyList<BetSxGroup> Groups);
/// <summary>A market group under a league (game-lines, player-props…).</summary>
public sealed record BetSxGroup(string Id, string Name);
/// <summary>An event (a single game/matchup).</summary>
public sealed record BetSxEventInfo(
    string Id,
    string Name,
    string LeagueId,
    string LeagueName,
    DateTimeOffset? StartAt,
    bool InPlay,
    IReadOnlyList<BetSxMarketInfo> Markets);
/// <summary>A market (a group of lines on an event).</summary>
public sealed record BetSxMarketInfo(
    string Id,
    string Name,
    int? MarketType,
    string TypeName,
    int TypeRank,
    decimal? Line,
    bool MainLine,
    GalmeLia.Stock.Markets.StockMarketState State,
    bool InPlay,
    DateTimeOffset? StartAt);
/// <summary>The exchange's group ids → readable names.</summary>
internal static class SxGroups
{
    /// <summary>
    /// Lookup uses the default case-sensitive comparer, so ids must match exactly, including the
    /// capital X in "1X2".
    /// </summary>
    private static readonly Dictionary<string, string> GroupNames = new()
    {
        ["game-lines"] = "Game Lines",
        ["outright-winner"] = "Outright Winner",
        ["set-betting"] = "Set Betting",
        ["first-half-lines"] = "First Half Lines",
        ["first-period-lines"] = "First Period Lines",
        ["second-period-lines"] = "Second Period Lines",
        ["third-period-lines"] = "Third Period Lines",
        ["fourth-period-lines"] = "Fourth Period Lines",
        ["first-five-innings"] = "First Five Innings",
        ["to-qualify"] = "To Qualify",
        ["1X2"] = "1X2",
        ["player-props"] = "Player Props",
    };
    /// <summary>
    /// Ids not in the table come back unchanged, so every group still gets a label. A null id
    /// throws ArgumentNullException from TryGetValue.
    /// </summary>
    public static string Name(string groupId) =>
        GroupNames.TryGetValue(groupId, out var n) ? n : groupId;
}
