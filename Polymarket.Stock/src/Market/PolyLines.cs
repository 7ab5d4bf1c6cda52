using System.Globalization;

namespace Polymarket.Stock.Market;

/// <summary>
/// Ascending line order inside one market group. Stateless.
/// </summary>
public static class PolyLines
{
    /// <summary>
    /// Grouped by the title without its number, then ascending on the number
    /// each title carries; input order when none of them carries one.
    /// </summary>
    public static IReadOnlyList<T> Sort<T>(IReadOnlyList<T> rows, Func<T, string> title)
    {
        // Zero or one row returns the same instance unsorted.
        if (rows.Count < 2) return rows;

        var keyed = rows.Select(r => (Row: r, Key: Split(title(r)))).ToList();
        // No numbers at all keeps the original order and instance.
        if (keyed.All(k => k.Key.Line is null)) return rows;

        // Within one base, titles without a number sort after numbered ones. Bases compare
        // case-insensitively.
        return keyed
            .OrderBy(k => k.Key.Base, StringComparer.OrdinalIgnoreCase)
            .ThenBy(k => k.Key.Line is null)
            .ThenBy(k => k.Key.Line ?? 0)
            .Select(k => k.Row)
            .ToList();
    }

    /// <summary>
    /// The last signed number in the title, and the title before it with
    /// trailing space trimmed. Null when the title carries none.
    /// </summary>
    private static (string Base, decimal? Line) Split(string title)
    {
        // Scans from the end, so the last number in the title wins.
        for (var i = title.Length; i > 0; i--)
        {
            if (!char.IsAsciiDigit(title[i - 1])) continue;

            var start = i;
            while (start > 0 && (char.IsAsciiDigit(title[start - 1]) || title[start - 1] == '.')) start--;
            // A minus sign just before the digits makes the line negative. Example: "Spread -1.5"
            // gives ("Spread", -1.5).
            if (start > 0 && title[start - 1] == '-') start--;

            // A run such as "1.2.3" does not parse, and then the whole title is kept without a
            // line.
            if (!decimal.TryParse(title.AsSpan(start, i - start), NumberStyles.Any, CultureInfo.InvariantCulture, out var line))
                return (title, null);
            // Example: "Over 2.5" gives ("Over", 2.5).
            return (title[..start].TrimEnd(), line);
        }

        return (title, null);
    }
}
