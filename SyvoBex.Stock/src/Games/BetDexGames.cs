using SyvoBex.Net.Api;
using SyvoBex.Net.Api.Enums;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;

namespace SyvoBex.Stock.Games;

/// <summary>
/// BetDex game frames: a fixture's two players and whether it is being
/// played, from the one market feed.
/// </summary>
/// <remarks>
/// The fixture leaves hand without its players, so the event&#39;s own name
/// is the first place they can come from: BetDex writes fixtures as
/// &quot;Player vs. Player&quot;, a space either side. The participants are
/// the fallback.
/// </remarks>
public static class BetDexGames
{
    /// <summary>
    /// Earlier separators win, and matching ignores case. For example, "A - B vs. C" splits at "
    /// vs. " into "A - B" and "C".
    /// </summary>
    private static readonly string[] NameSeparators = [" vs. ", " vs ", " v ", " - "];

    /// <summary>The event on a fixture&#39;s feed, or null where it lists none.</summary>
    public static StockGameUpdate? ToUpdate(string eventId, PagedMarketResponse data)
    {
        EventSummary? fixture = null;
        // A null Events list counts as empty, and the first event with a matching id is used.
        foreach (var found in data.Events ?? [])
            if (found.Id == eventId) { fixture = found; break; }

        if (fixture is null) return null;

        var sport = BetDexSports.Of(fixture, data.EventGroups, data.Subcategories);
        // Only tennis fixtures produce an update; every other sport returns null.
        if (sport is null || !BetDexSports.IsTennis(sport.Id, sport.Name)) return null;

        var live = false;
        // The fixture counts as live if any market in the response is in play.
        foreach (var market in data.Markets ?? [])
            if (market.InPlayStatus == InPlayStatus.InPlay) { live = true; break; }

        var (home, away) = Players(fixture.Name, data.Participants);
        return Update(eventId, home, away,
            live ? StockGamePhase.InPlay : StockGamePhase.Scheduled);
    }

    /// <summary>The fixture&#39;s last retained frame, ended.</summary>
    public static StockGameUpdate Ended(StockGameUpdate last) =>
        Update(last.GameId!, last.HomeTeam, last.AwayTeam, StockGamePhase.Concluded);

    /// <summary>
    /// Sport and Kind are always tennis. IsLive and HasEnded both come from the phase, so they
    /// cannot disagree.
    /// </summary>
    private static StockGameUpdate Update(string eventId, string? home, string? away, StockGamePhase phase) => new()
    {
        GameId = eventId,
        HomeTeam = home,
        AwayTeam = away,
        Sport = "Tennis",
        IsLive = phase == StockGamePhase.InPlay,
        HasEnded = phase == StockGamePhase.Concluded,
        Board = new StockGameBoard
        {
            Kind = StockGameKind.Tennis,
            Phase = phase,
            Home = new StockGameSide { Name = home },
            Away = new StockGameSide { Name = away },
        },
    };

    /// <summary>A fixture&#39;s two players from its name, else its participants.</summary>
    private static (string? Home, string? Away) Players(string? eventName,
        IReadOnlyList<ParticipantSummary>? participants)
    {
        if (eventName is { Length: > 0 })
            foreach (var separator in NameSeparators)
            {
                var at = eventName.IndexOf(separator, StringComparison.OrdinalIgnoreCase);
                // There must be text on both sides of the separator. "Nadal vs. Federer" has at =
                // 5, which gives "Nadal" and "Federer". A name that starts or ends with the
                // separator falls through to the next one.
                if (at > 0 && at + separator.Length < eventName.Length)
                    return (eventName[..at].Trim(), eventName[(at + separator.Length)..].Trim());
            }

        // Participants are used only when there are exactly two, with the first as home.
        if (participants is { Count: 2 })
            return (participants[0].Name, participants[1].Name);

        return (null, null);
    }
}
