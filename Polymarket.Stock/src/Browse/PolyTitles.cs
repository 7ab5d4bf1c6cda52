namespace Polymarket.Stock.Browse;

internal static class PolyTitles
{
    /// <summary>
    /// Empty text and labels not starting lowercase come back unchanged.
    /// </summary>
    public static string TitleCase(string label) => label.Length > 0 && char.IsLower(label[0])
        ? char.ToUpperInvariant(label[0]) + label[1..]
        : label;

    // "A vs. B - Game 2 Winner" and "A vs. B - Total Maps" are one match.
    public static string? BaseTitle(string? title)
    {
        if (title is null) return null;

        var cut = title.IndexOf(" - ", StringComparison.Ordinal);

        // A separator at position zero leaves the title whole.
        return cut > 0 ? title[..cut] : title;
    }
}
