namespace SyvoBex.Stock.Discovery;

/// <summary>
/// The discovery catalog: every sport, every league worth showing and every
/// event worth showing, flattened down to what a client needs to present
/// them - a label and a way of identifying each one.
/// </summary>
public sealed record BetDexCatalog(
    IReadOnlyList<BetDexSport> Sports,
    IReadOnlyDictionary<string, BetDexLeague> Leagues,
    IReadOnlyList<BetDexEventInfo> Events);

/// <summary>Whether an event starts inside each date window - in local time for the calendar ones.</summary>
public static class BetDexDateWindows
{
    /// <summary>Whether the event's start falls in the window; An event with no scheduled start (often an in-play one still being populated) is never dated, so any scheduled window excludes it.</summary>
    public static bool Holds(BetDexDates dates, BetDexEventInfo e)
    {
        // Every event passes here, including one with no scheduled start.
        if (dates == BetDexDates.All)
        {
            return true;
        }

        // Live goes only by the in-play flag, so an in-play event with no start still matches.
        if (dates == BetDexDates.Live)
        {
            return e.InPlay;
        }

        if (e.StartAt is not { } start)
        {
            return false;
        }

        // The day is taken in this machine's time zone. With a UTC+2 zone, a start of 23:30 UTC on
        // day X is 01:30 on X+1, so it counts as Tomorrow when today is X.
        var local = start.ToLocalTime().Date;
        var today = DateTime.Today;
        // Events dated before today match none of the calendar arms. The fallback arm is reached
        // only by a value outside the enum.
        return dates switch
        {
            BetDexDates.Today => local == today,
            BetDexDates.Tomorrow => local == today.AddDays(1),
            BetDexDates.After => local >= today.AddDays(2),
            _ => true,
        };
    }
}

/// <summary>One event - match, fight, race - in low detail.</summary>
/// <param name="StartAt">When it's scheduled to happen, absent for in-play events still being populated.</param>
/// <param name="InPlay">Whether it's happening now.</param>
public sealed record BetDexEventInfo(
    string Id,
    string Name,
    string LeagueId,
    DateTimeOffset? StartAt,
    bool InPlay);

/// <summary>One page of the catalog: its leagues and its events.</summary>
public sealed record BetDexEventPage(
    IReadOnlyList<BetDexLeague> Leagues,
    IReadOnlyList<BetDexEventInfo> Events);

/// <summary>One league, competition or tournament.</summary>
public sealed record BetDexLeague(
    string Id,
    string Name,
    string SportId);

/// <summary>How a market name splits into its subject and its line; a name whose text doesn't end in a line is returned whole with no line.</summary>
public static partial class BetDexMarketLines
{
    /// <summary>
    /// Each number must follow whitespace, so "Team2" is not split, while "Handicap -1 +1" gives
    /// the line "-1 +1".
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex(@"(\s+[+-]?\d+(\.\d+)?)+$")]
    private static partial System.Text.RegularExpressions.Regex TrailingLine();

    /// <summary>The name's subject and its trailing line (e.g. "1.5"); the name is returned whole with an empty line when there's no line to split off.</summary>
    public static (string Name, string Line) Split(string name)
    {
        var match = TrailingLine().Match(name);
        // A name made of nothing but a line matches at index 0 and is kept whole, rather than
        // leaving an empty subject.
        return match.Success && match.Index > 0
            ? (name[..match.Index].TrimEnd(), match.Value.Trim())
            : (name, string.Empty);
    }

    /// <summary>A market's line as a number, for sorting a run of alternatives into a ladder rather than leaving them in whatever order they arrive; a value that doesn't start with a parseable number sorts as -1.</summary>
    public static decimal SortKey(string value) =>
        decimal.TryParse(
            value?.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(),
            System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture,
            out var parsed)
        ? parsed
        : -1;

    /// <summary>Whether a market type is a half-time market.</summary>
    public static bool IsHalfTime(string type) =>
        type?.Contains("HALF_TIME", StringComparison.OrdinalIgnoreCase) is true;
}

/// <summary>One sport.</summary>
public sealed record BetDexSport(
    string Id,
    string Name);
