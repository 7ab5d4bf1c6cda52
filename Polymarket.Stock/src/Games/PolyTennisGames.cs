/*
 * Turns tennis data from a Gamma event or a sports stream message into a StockGameUpdate with a
 * sets board. Both entry points gather names, score, period and the live and ended flags and hand
 * them to Build. Build parses the per-set games, works out the set in progress, counts sets won
 * over finished sets only, and sets the phase.
 */
using System.Globalization;
using Polymarket.Net.Api.Models;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock.Games;

public static class PolyTennisGames
{
    private const string TennisTag = "tennis";
    private const string HomeOrdering = "home";
    private const string AwayOrdering = "away";

    /// <summary>
    /// Tennis is recognised by a tag slug of "tennis" in any case.
    /// </summary>
    public static bool IsTennis(this GammaEvent gammaEvent) => (gammaEvent.Tags ?? []).Any(t => string.Equals(t.Slug, TennisTag, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Names come from the teams ordered home and away; null flags count as false.
    /// </summary>
    public static StockGameUpdate ToTennisUpdate(this GammaEvent gammaEvent, string gameId)
        => Build(gameId, gammaEvent.TeamName(HomeOrdering), gammaEvent.TeamName(AwayOrdering), gammaEvent.Score, gammaEvent.Period, gammaEvent.Live == true, gammaEvent.Ended == true);

    public static StockGameUpdate ToTennisUpdate(this PolySportsMessage message, string gameId) => Build(gameId, message.HomeTeam, message.AwayTeam, message.Score, message.Period, message.Live == true, message.Ended == true);

    private static StockGameUpdate Build(string gameId, string homeName, string awayName, string score, string period, bool live, bool ended)
    {
        var homeSets = new List<int>();
        var awaySets = new List<int>();
        // Example: "6-4, 3-2" gives home sets [6, 3] and away sets [4, 2].
        foreach (var part in (score ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var dash = part.IndexOf('-');
            // One malformed part empties both lists, so no partial set data reaches the board; the
            // raw score is still passed on.
            if (dash <= 0 || !int.TryParse(part.AsSpan(0, dash), NumberStyles.Integer, CultureInfo.InvariantCulture, out var homeGames) || !int.TryParse(part.AsSpan(dash + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out var awayGames))
            {
                homeSets.Clear();
                awaySets.Clear();
                break;
            }

            homeSets.Add(homeGames);
            awaySets.Add(awayGames);
        }

        // Without an "S<n>" period, a running match is taken to be in its last listed set.
        var setNumber = SetNumber(period);
        if (setNumber is null && homeSets.Count > 0 && !ended)
        {
            setNumber = homeSets.Count;
        }

        // Once ended, every listed set is finished; otherwise only the sets before the current
        // one, capped at the list length. For example, "6-4, 3-2" with "S2" counts one set, won by
        // home.
        var completedSets = homeSets.Count;
        if (!ended && setNumber is { } current)
        {
            completedSets = Math.Min(current - 1, homeSets.Count);
        }

        var homeSetsWon = 0;
        var awaySetsWon = 0;
        for (var index = 0; index < completedSets; index++)
        {
            // A level set counts for neither side.
            if (homeSets[index] > awaySets[index])
            {
                homeSetsWon++;
            }
            else if (awaySets[index] > homeSets[index])
            {
                awaySetsWon++;
            }
        }

        // Ended outranks live, so IsLive is also false once the match has ended.
        var phase = StockGamePhase.PreMatch;
        if (ended)
        {
            phase = StockGamePhase.Ended;
        }
        else if (live)
        {
            phase = StockGamePhase.Live;
        }

        int? currentGamesHome = null;
        int? currentGamesAway = null;
        // Games shows the last listed set's count, even after the match ends.
        if (homeSets.Count > 0)
        {
            currentGamesHome = homeSets[^1];
            currentGamesAway = awaySets[^1];
        }

        // An empty score or period becomes null, and the current set is cleared once ended.
        return new StockGameUpdate
        {
            GameId = gameId,
            HomeTeam = homeName,
            AwayTeam = awayName,
            Score = string.IsNullOrEmpty(score) ? null : score,
            Period = string.IsNullOrEmpty(period) ? null : period,
            Sport = "Tennis",
            IsLive = live && !ended,
            HasEnded = ended,
            Board = new StockGameBoard
            {
                Kind = StockGameKind.Sets,
                Phase = phase,
                Home = new StockGameSide { Name = homeName, Sets = homeSetsWon, SetGames = homeSets, Games = currentGamesHome },
                Away = new StockGameSide { Name = awayName, Sets = awaySetsWon, SetGames = awaySets, Games = currentGamesAway },
                CurrentSet = ended ? null : setNumber
            }
        };
    }

    /// <summary>
    /// Returns the first team whose ordering matches in any case, or null when none does.
    /// </summary>
    private static string TeamName(this GammaEvent gammaEvent, string ordering)
    {
        foreach (var team in gammaEvent.Teams ?? [])
        {
            if (string.Equals(team.Ordering, ordering, StringComparison.OrdinalIgnoreCase))
            {
                return team.Name;
            }
        }

        return null;
    }

    // "S2" -> 2 (which set is in progress)
    private static int? SetNumber(string period) => period is { Length: > 1 } && char.ToUpperInvariant(period[0]) == 'S' && int.TryParse(period.AsSpan(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out var setNumber) && setNumber > 0 ? (int?)setNumber : null;
}
