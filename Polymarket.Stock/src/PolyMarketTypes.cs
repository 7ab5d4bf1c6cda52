/*
 * Maps sports market type keys to a sort rank and a display title. Known types come from a fixed
 * table. Rank sends empty or unknown types to the end with int.MaxValue, and Title builds a
 * readable title for an unknown key from its underscore-separated words.
 */
namespace Polymarket.Stock;

/// <summary>Display rank and title for sports market types.</summary>
public static class PolyMarketTypes
{
    public const string Fallback = "Markets";
    public const string Winner = "winner";

    public static int Rank(string? type)
    {
        // Known uses the default comparer, so lookups are case-sensitive and "Winner" is treated
        // as an unknown type.
        if (type is { Length: > 0 } && Known.TryGetValue(type, out var known))
        {
            return known.rank;
        }

        return int.MaxValue;
    }

    public static string Title(string? type)
    {
        if (type is not { Length: > 0 })
        {
            return Fallback;
        }

        if (Known.TryGetValue(type, out var known))
        {
            return known.title;
        }

        // For example, "tennis_set_winner" loses "tennis" (sport words match in any case) and the
        // remaining words are capitalised, giving "Set Winner". A one-letter word is uppercased
        // whole.
        var words = type.Split('_', StringSplitOptions.RemoveEmptyEntries)
            .Where(w => !SportWords.Contains(w, StringComparer.OrdinalIgnoreCase))
            .Select(w => w.Length == 1 ? w.ToUpperInvariant() : char.ToUpperInvariant(w[0]) + w[1..])
            .ToList();

        // A key made only of sport words or underscores, such as "soccer", leaves no words and
        // falls back to "Markets".
        return words.Count == 0 ? Fallback : string.Join(' ', words);
    }

    /// <summary>
    /// Ranks may repeat: winner and moneyline share 0, and both first-to-score spellings share 14
    /// and one title.
    /// </summary>
    private static readonly Dictionary<string, (int rank, string title)> Known = new()
    {
        ["winner"] = (0, "Winner"),
        ["moneyline"] = (0, "Match Odds"),
        ["soccer_halftime_result"] = (1, "1st Half Result"),
        ["soccer_second_half_result"] = (2, "2nd Half Result"),
        ["both_teams_to_score"] = (3, "Both Teams to Score"),
        ["both_teams_to_score_first_half"] = (4, "Both Teams to Score 1st Half"),
        ["both_teams_to_score_second_half"] = (5, "Both Teams to Score 2nd Half"),
        ["spreads"] = (6, "Spreads / Handicap"),
        ["totals"] = (7, "Totals / Over-Under"),
        ["first_half_totals"] = (8, "1st Half Totals"),
        ["second_half_totals"] = (9, "2nd Half Totals"),
        ["soccer_team_totals"] = (10, "Team Totals"),
        ["soccer_first_half_team_totals"] = (11, "Team Totals 1st Half"),
        ["soccer_second_half_team_totals"] = (12, "Team Totals 2nd Half"),
        ["soccer_exact_score"] = (13, "Correct Score"),
        ["soccer_first_to_score"] = (14, "First Team to Score"),
        ["soccer_first_team_to_score"] = (14, "First Team to Score"),
        ["total_corners"] = (15, "Total Corners"),
        ["soccer_first_half_total_corners"] = (16, "Total Corners 1st Half"),
        ["soccer_second_half_total_corners"] = (17, "Total Corners 2nd Half"),
        ["soccer_team_total_corners"] = (18, "Team Total Corners"),
        ["soccer_game_corners_odd_even"] = (19, "Corners Odd / Even"),
        ["soccer_first_corner"] = (20, "First Corner")
    };

    private static readonly string[] SportWords = ["soccer", "football", "basketball", "baseball", "hockey", "tennis", "esports", "cricket"];
}
