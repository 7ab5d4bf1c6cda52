using GalmeLia.Stock.Markets;

namespace Polymarket.Stock.Market;

/// <summary>Canonical market kind. Title-primary: Gamma gives no reliable line.</summary>
public static class PolyMarketNaming
{
    /// <summary>
    /// Checks run in order, so a title with both "total" and "spread" resolves to OverUnder; an
    /// empty stripped title counts as MatchOdds.
    /// </summary>
    public static StockMarketKind Resolve(string marketName, string eventName)
    {
        var title = Strip(marketName, eventName);
        if (title.Length == 0) return StockMarketKind.MatchOdds;

        var lower = title.ToLowerInvariant();
        if (lower.Contains("o/u") || lower.Contains("over/under") || lower.Contains("over-under") || lower.Contains("total")) return StockMarketKind.OverUnder;
        if (lower.Contains("handicap") || lower.Contains("spread")) return StockMarketKind.Handicap;
        if (lower.Contains("match odds") || lower.Contains("moneyline") || lower.Contains("money line")) return StockMarketKind.MatchOdds;

        // Anything naming a winner is treated as a future; everything else is Other.
        return lower.Contains("winner") || lower.Contains("to win")
            ? StockMarketKind.Future : StockMarketKind.Other;
    }

    /// <summary>Display name: <paramref name="marketName"/> with its fixture prefix dropped, defaulting to the neutral "Match Odds".</summary>
    public static string Display(string marketName, string eventName)
    {
        var title = Strip(marketName, eventName);
        return title.Length > 0 ? title : "Match Odds";
    }

    /// <summary>
    /// Drops the event's fixture phrase (its title, or teams listed in any
    /// order with any connector) wherever it forms a whole colon-separated
    /// segment. Anything else survives whole.
    /// </summary>
    public static string Strip(string? marketName, string? eventName)
    {
        // Null or blank names give an empty string, which Display turns into "Match Odds".
        if (string.IsNullOrWhiteSpace(marketName)) return string.Empty;

        var eventWords = Words(eventName);
        // With no usable event words nothing can echo, so the whole name is kept.
        if (eventWords.Count == 0) return marketName.Trim();

        var kept = new List<string>();
        // Each colon segment is judged on its own and survivors are rejoined with ": ", e.g. "Man
        // City vs Man United: Total Goals" becomes "Total Goals".
        foreach (var raw in marketName.Split(':'))
        {
            var segment = raw.Trim();
            if (segment.Length > 0 && !IsFixtureEcho(segment, eventWords)) kept.Add(segment);
        }
        return string.Join(": ", kept);
    }

    private static readonly HashSet<string> Noise = new(StringComparer.Ordinal) { "vs", "v", "the", "at", "and", "of" };

    /// <summary>
    /// True for a segment that is pure fixture prose: every meaningful
    /// word is an event word, with only noise between them. "Man City"
    /// and "Man City vs Man United" echo; "Highest Scoring Half" does not.
    /// </summary>
    private static bool IsFixtureEcho(string segment, HashSet<string> eventWords)
    {
        var words = Words(segment);
        // A segment made only of noise or punctuation counts as an echo and is dropped.
        if (words.Count == 0) return true;

        foreach (var word in words)
            if (!eventWords.Contains(word)) return false;

        return true;
    }

    /// <summary>
    /// Lower-cased letter-and-digit runs, deduplicated, with noise words removed; word order is
    /// lost, so teams in any order still match.
    /// </summary>
    private static HashSet<string> Words(string? text)
    {
        var words = new HashSet<string>(StringComparer.Ordinal);
        if (string.IsNullOrWhiteSpace(text)) return words;

        var token = new System.Text.StringBuilder();
        foreach (var c in text)
        {
            if (char.IsLetterOrDigit(c)) token.Append(char.ToLowerInvariant(c));
            else Flush(token, words);
        }
        // Flushes the last token, which no trailing separator would otherwise end.
        Flush(token, words);
        return words;
    }

    private static void Flush(System.Text.StringBuilder token, HashSet<string> words)
    {
        if (token.Length == 0) return;

        var word = token.ToString();
        if (!Noise.Contains(word)) words.Add(word);
        token.Clear();
    }
}
