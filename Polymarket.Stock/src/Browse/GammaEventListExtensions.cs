/*
 * Groups and summarizes Gamma event lists for browsing. Tag helpers test whether a tag's events
 * share one icon, drop events covered by tag groups and tally distinct events per tag. Game
 * helpers bucket events by base title, then name each bucket and total its main-market volume.
 * Nothing is stored between calls.
 */
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Browse;

internal static class GammaEventListExtensions
{
    /// <summary>
    /// Fewest events carrying the tag before any icon can count as shared.
    /// </summary>
    private const int MinIconEvents = 5;
    private const int IconShare = 70; // percent
    private const string MainMarketType = "moneyline";
    private const string GamesTag = "100639";

    // Icon a tag-group's events share
    public static string SharedIcon(this List<GammaEvent> subset, string tagId)
    {
        // Icons are counted by exact string; events that carry the tag but have no icon still add
        // to events, so they lower the winner's share.
        var counts = new Dictionary<string, int>(StringComparer.Ordinal);
        var events = 0;
        foreach (var gammaEvent in subset)
        {
            if (!(gammaEvent.Tags ?? []).Any(t => t.Id == tagId))
            {
                continue;
            }

            events++;
            var icon = gammaEvent.Icon;
            if (!string.IsNullOrEmpty(icon))
            {
                counts[icon] = counts.GetValueOrDefault(icon) + 1;
            }
        }
        if (events < MinIconEvents || counts.Count == 0)
        {
            return null;
        }
        var winner = counts.MaxBy(pair => pair.Value);
        // Integer form of the percentage test: with 10 tagged events, an icon on 7 gives 700,
        // which is not below 700, so it is returned; an icon on 6 gives 600 and yields null.
        return winner.Value * 100 < events * IconShare ? null : winner.Key;
    }

    /// <summary>
    /// Keeps events none of whose tag ids is the first element of any group tuple; events with no
    /// tags pass, and tags with null ids never exclude.
    /// </summary>
    public static List<GammaEvent> Uncovered(this List<GammaEvent> events, List<(string, string, int)> groups)
    {
        var covered = groups.Select(g => g.Item1).ToHashSet();
        return events.Where(e => (e.Tags ?? []).All(t => t.Id == null || !covered.Contains(t.Id))).ToList();
    }

    public static Dictionary<string, TagTally> TagCounts(this List<GammaEvent> events, HashSet<string> skip)
    {
        // Each tally's Events is a set of event ids, so an event naming a tag twice counts once;
        // the title and published flag come from the first occurrence seen.
        var tags = new Dictionary<string, TagTally>();
        foreach (var gammaEvent in events)
        {
            var eventId = gammaEvent.Id;
            if (eventId == null)
            {
                continue;
            }

            foreach (var tag in gammaEvent.Tags ?? [])
            {
                var id = tag.Id;
                // Events without an id, tags without an id, the games tag and tags in skip are
                // not counted.
                if (id == null || id == GamesTag || skip.Contains(id))
                {
                    continue;
                }

                var title = tag.Label ?? tag.Slug ?? id;
                if (title.StartsWith("deprec", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (!tags.TryGetValue(id, out var tally))
                {
                    tally = new TagTally(PolyTitles.TitleCase(title), !string.IsNullOrEmpty(tag.PublishedAt), new HashSet<string>(StringComparer.Ordinal));
                    tags[id] = tally;
                }
                tally.Events.Add(eventId);
            }
        }
        return tags;
    }

    public static decimal? MainVolume(this IReadOnlyList<GammaEvent> game)
    {
        // Stays null when no moneyline market exists, so callers can tell that apart from a zero
        // total; a moneyline market without volume adds 0.
        decimal? total = null;
        foreach (var gammaEvent in game)
        {
            foreach (var market in gammaEvent.Markets ?? [])
            {
                if (market.SportsMarketType == MainMarketType)
                {
                    total = (total ?? 0) + (market.VolumeNum ?? 0);
                }
            }
        }
        return total;
    }

    public static List<List<GammaEvent>> MergeGames(this List<GammaEvent> events)
    {
        var games = new Dictionary<string, List<GammaEvent>>(StringComparer.Ordinal);
        var order = new List<string>();
        foreach (var gammaEvent in events)
        {
            if (gammaEvent.Id == null)
            {
                continue;
            }
            // Events with equal base titles share a game; with no base title the GameId keys the
            // event, else its own Id, so such an event stands alone unless another shares that
            // GameId.
            var baseTitle = PolyTitles.BaseTitle(gammaEvent.Title) ?? (string.IsNullOrEmpty(gammaEvent.GameId) ? gammaEvent.Id : gammaEvent.GameId);
            if (!games.TryGetValue(baseTitle, out var game))
            {
                game = [];
                games[baseTitle] = game;
                order.Add(baseTitle);
            }
            game.Add(gammaEvent);
        }
        // Games come back in order of their first event, with events inside each in input order;
        // events without an Id are dropped.
        return order.Select(key => games[key]).ToList();
    }

    public static string GameName(this List<GammaEvent> game)
    {
        // Needs a non-empty game; a lone event keeps its full title, while a merged game shows the
        // first event's base title.
        var first = game[0];
        var name = first.Title ?? first.Id ?? throw new InvalidDataException("Gamma event came without id and title");
        return game.Count == 1 ? name : PolyTitles.BaseTitle(first.Title) ?? name;
    }
}
