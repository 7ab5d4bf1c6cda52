/*
 * Helpers for market names. They split trailing numeric lines off a name, turn a line into a
 * numeric sort key, and test a type string for half time.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace SyvoBex.Stock.Discovery;

public static partial class BetDexMarketLines
{
    [GeneratedRegex(@"(\s+[+-]?\d+(\.\d+)?)+$")]
    private static partial Regex TrailingLine();

    /// <summary>Splits a market's trailing numeric line(s) off its name.</summary>
    public static (string Name, string Line) Split(string name)
    {
        // The pattern needs whitespace before each number, so "Total 2.5" gives ("Total", "2.5").
        // A match at index 0 would leave an empty name, so the name is kept whole.
        var m = TrailingLine().Match(name);
        return m.Success && m.Index > 0
            ? (name[..m.Index].TrimEnd(), m.Value.Trim())
            : (name, string.Empty);
    }

    /// <summary>Line-sort key, so 104.5 sits between 104 and 105; -1 when no line parses.</summary>
    public static decimal SortKey(string value)
    {
        // Only the first token counts, so "-1.5 +1.5" sorts as -1.5.
        var first = value?.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        return decimal.TryParse(first, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : -1;
    }

    public static bool IsHalfTime(string? type) =>
        type?.Contains("HALF_TIME", StringComparison.OrdinalIgnoreCase) == true;
}
