/*
 * Converts tennis chart scores into engine scores and keeps the latest one for each market.
 * Publish accepts only in-play scores, converts them, and raises Changed only when the result
 * differs from the stored score in something other than Time. Convert maps the serve marker and
 * point strings. It drops any score with an unknown server or unreadable points.
 */
using GalmeLia.Engine.Scores;
using GalmeLia.Stock.Games;
using GalmeLia.Themes.Charts;
using System.Collections.Concurrent;
using System.Globalization;

namespace GalmeLia.App.Automation;

public sealed class AppEngineScores : IEngineScores
{
    /// <summary>
    /// Raised by Publish on the calling thread after the new score is stored, so Latest already
    /// returns it to handlers.
    /// </summary>
    public event Action<EngineScore>? Changed;

    public EngineScore? Latest(string marketId)
    {
        if (!_latest.TryGetValue(marketId, out EngineScore? score))
            return null;

        return score;
    }

    public void Publish(string marketId, string homeRunnerId, TennisChartScore score)
    {
        if (score.Phase != InPlayPhase)
            return;

        EngineScore? next = Convert(marketId, homeRunnerId, score);
        if (next == null)
            return;

        if (_latest.TryGetValue(marketId, out EngineScore? previous) && Same(previous, next))
            return;

        _latest[marketId] = next;
        Changed?.Invoke(next);
    }

    private static bool Same(EngineScore a, EngineScore b)
    {
        // Both copies get Time zeroed, so a score where only the clock moved counts as unchanged
        // and is not republished.
        return a with { Time = 0 } == b with { Time = 0 };
    }

    private static EngineScore? Convert(string marketId, string homeRunnerId, TennisChartScore score)
    {
        StockGameTeam serving;
        if (score.Serve == HomeServes)
            serving = StockGameTeam.Home;
        else if (score.Serve == AwayServes)
            serving = StockGameTeam.Away;
        else
            return null;

        int homeGames = score.HomeGames ?? 0;
        int awayGames = score.AwayGames ?? 0;
        // Only a 6-6 game count is a tiebreak; there the points are plain numbers rather than
        // 15/30/40.
        bool tiebreak = homeGames == TiebreakAt && awayGames == TiebreakAt;
        int? homePoints = Points(score.HomePoints, tiebreak);
        int? awayPoints = Points(score.AwayPoints, tiebreak);
        if (homePoints == null || awayPoints == null)
            return null;

        return new EngineScore(
            marketId,
            homeRunnerId,
            score.Time,
            score.HomeSets ?? 0,
            score.AwaySets ?? 0,
            homeGames,
            awayGames,
            homePoints.Value,
            awayPoints.Value,
            serving);
    }

    private static int? Points(string points, bool tiebreak)
    {
        // An empty string means zero points, whether or not it is a tiebreak.
        if (points.Length == 0)
            return 0;

        if (tiebreak)
        {
            if (int.TryParse(points, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                return value;

            return null;
        }

        switch (points.ToUpperInvariant())
        {
            // Outside a tiebreak the points become counts, e.g. "15" and "40" give 1 and 3.
            case "0":
                return 0;
            case "15":
                return 1;
            case "30":
                return 2;
            case "40":
                return 3;
            // "AD", "50" and "A" all give 4, one above 40.
            case "AD":
            case "50":
            case "A":
                return Advantage;
        }

        // Any other string returns null, and Convert then drops the whole score.
        return null;
    }

    private const string InPlayPhase = "InPlay";
    private const string HomeServes = "h";
    private const string AwayServes = "a";
    private const int TiebreakAt = 6;
    private const int Advantage = 4;

    /// <summary>
    /// Keyed by market id with ordinal comparison, so ids that differ only in case are separate
    /// markets.
    /// </summary>
    private readonly ConcurrentDictionary<string, EngineScore> _latest =
        new ConcurrentDictionary<string, EngineScore>(StringComparer.Ordinal);
}
