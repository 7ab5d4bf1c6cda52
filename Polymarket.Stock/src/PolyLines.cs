/*
 * Groups market rows that share a base name and orders each group by the number at the end of its
 * title. Sort keys every row with Split and sorts only when there are at least two rows and some
 * title ends in a number. Otherwise it returns the input list unchanged.
 */
using System.Globalization;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>Orders line markets by their name and then by the trailing number in the title.</summary>
public static class PolyLines
{
    public static IReadOnlyList<StockMarketRow> Sort(IReadOnlyList<StockMarketRow> rows)
    {
        if (rows.Count < 2)
        {
            return rows;
        }

        var keyed = rows.Select(r => (row: r, key: Split(r.Title))).ToList();

        if (keyed.All(k => k.key.line is null))
        {
            return rows;
        }

        return keyed
            .OrderBy(k => k.key.name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(k => k.key.line is null)
            .ThenBy(k => k.key.line.GetValueOrDefault())
            .Select(k => k.row)
            .ToList();
    }

    // Splits "Over 2.5" into ("Over", 2.5); titles without a parsable trailing number keep a null line.
    private static (string name, decimal? line) Split(string title)
    {
        // Walks back to the last ASCII digit, then widens left over digits, dots and one minus.
        // For "Over 2.5", end is 8, start is 5, the line is 2.5 and the name is "Over". Any text
        // after the number is dropped from the name.
        for (int end = title.Length; end > 0; end--)
        {
            if (!char.IsAsciiDigit(title[end - 1]))
            {
                continue;
            }

            int start = end;

            while (start > 0 && (char.IsAsciiDigit(title[start - 1]) || title[start - 1] == '.'))
            {
                start--;
            }

            if (start > 0 && title[start - 1] == '-')
            {
                start--;
            }

            // A run such as "1.2.3" fails to parse, and the whole title comes back with no line;
            // earlier numbers are not tried.
            if (!decimal.TryParse(title.AsSpan(start, end - start), NumberStyles.Any, CultureInfo.InvariantCulture, out var line))
            {
                return (title, null);
            }

            return (title[..start].TrimEnd(), line);
        }

        return (title, null);
    }
}
