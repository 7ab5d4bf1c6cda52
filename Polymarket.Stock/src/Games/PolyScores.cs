/*
 * Splits a score at its first dash into home and away integers, giving both null when either side
 * fails to parse.
 */
namespace Polymarket.Stock.Games;

internal static class PolyScores
{
    // "2-1" -> (2, 1)
    public static (int? Home, int? Away) Split(string score)
    {
        if (string.IsNullOrEmpty(score))
        {
            return (null, null);
        }

        var dash = score.IndexOf('-');
        // A leading dash, as in "-1", is rejected.
        if (dash <= 0)
        {
            return (null, null);
        }

        return int.TryParse(score.AsSpan(0, dash), out var home)
            && int.TryParse(score.AsSpan(dash + 1), out var away)
                ? (home, away)
                : (null, null);
    }
}
