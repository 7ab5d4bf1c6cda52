/*
 * Turns sports market type keys into display titles and sort ranks. Listed keys get fixed ones,
 * while any other key ranks last and gets a title built from its own words.
 */
namespace Polymarket.Stock.Market;

public static class PolyMarketTypes
{
    /// <summary>
    /// Title for an empty key, or for one left with no words.
    /// </summary>
    public const string Fallback = "Markets";

    /// <summary>
    /// Lookup is case-sensitive; the two spellings of first-to-score share rank 14 and one title,
    /// so they sort and display as one.
    /// </summary>
    private static readonly Dictionary<string, (int Rank, string Title)> Known = new()
    {
        ["moneyline"]                        = (0,  "Match Odds"),
        ["soccer_halftime_result"]           = (1,  "1st Half Result"),
        ["soccer_second_half_result"]        = (2,  "2nd Half Result"),
        ["both_teams_to_score"]              = (3,  "Both Teams to Score"),
        ["both_teams_to_score_first_half"]   = (4,  "Both Teams to Score 1st Half"),
        ["both_teams_to_score_second_half"]  = (5,  "Both Teams to Score 2nd Half"),
        ["spreads"]                          = (6,  "Spreads / Handicap"),
        ["totals"]                           = (7,  "Totals / Over-Under"),
        ["first_half_totals"]                = (8,  "1st Half Totals"),
        ["second_half_totals"]               = (9,  "2nd Half Totals"),
        ["soccer_team_totals"]               = (10, "Team Totals"),
        ["soccer_first_half_team_totals"]    = (11, "Team Totals 1st Half"),
        ["soccer_second_half_team_totals"]   = (12, "Team Totals 2nd Half"),
        ["soccer_exact_score"]               = (13, "Correct Score"),
        ["soccer_first_to_score"]            = (14, "First Team to Score"),
        ["soccer_first_team_to_score"]       = (14, "First Team to Score"),
        ["total_corners"]                    = (15, "Total Corners"),
        ["soccer_first_half_total_corners"]  = (16, "Total Corners 1st Half"),
        ["soccer_second_half_total_corners"] = (17, "Total Corners 2nd Half"),
        ["soccer_team_total_corners"]        = (18, "Team Total Corners"),
        ["soccer_game_corners_odd_even"]     = (19, "Corners Odd / Even"),
        ["soccer_first_corner"]              = (20, "First Corner"),
    };

    /// <summary>
    /// Words dropped from unlisted keys, matched in any case.
    /// </summary>
    private static readonly string[] SportWords =
        ["soccer", "football", "basketball", "baseball", "hockey", "tennis", "esports", "cricket"];

    /// <summary>
    /// Empty or unlisted keys get int.MaxValue and sort after every listed key.
    /// </summary>
    public static int Rank(string type) => !string.IsNullOrEmpty(type) && Known.TryGetValue(type, out var entry) ? entry.Rank : int.MaxValue;

    public static string Title(string type)
    {
        if (string.IsNullOrEmpty(type))
        {
            return Fallback;
        }

        if (Known.TryGetValue(type, out var entry))
        {
            return entry.Title;
        }

        // Example: "basketball_player_points" drops "basketball" and becomes "Player Points";
        // one-letter words are fully upper-cased, and other letters keep their case.
        var words = type.Split('_', StringSplitOptions.RemoveEmptyEntries).Where(w => !SportWords.Contains(w, StringComparer.OrdinalIgnoreCase)).Select(w => w.Length == 1 ? w.ToUpperInvariant() : char.ToUpperInvariant(w[0]) + w[1..]).ToList();
        // A key made only of sport words, such as "soccer", returns Fallback.
        return words.Count == 0 ? Fallback : string.Join(' ', words);
    }
}
