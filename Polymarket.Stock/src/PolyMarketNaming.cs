using System;
using System.Collections.Generic;
using System.Text;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// Names for Polymarket markets. Questions often repeat the whole fixture of
/// their event (".. vs. .. : .. O/U .."); segments whose words the event's
/// own name already holds are fixture echo, the rest is the market noun —
/// ": " joins the kept segments.
/// </summary>
public static class PolyMarketNaming
{
    /// <summary>
    /// These are dropped from both sides before comparing, so "vs" or "at" alone never keeps a
    /// segment.
    /// </summary>
    private static readonly HashSet<string> Noise = new(StringComparer.Ordinal) { "vs", "v", "the", "at", "and", "of" };

    public static StockMarketKind Resolve(string marketName, string eventName)
    {
        string noun = Strip(marketName, eventName);
        // An empty noun means every segment echoed the fixture, so the market is the match itself.
        if (noun.Length == 0) return StockMarketKind.MatchOdds;
        string n = noun.ToLowerInvariant();
        // The first match wins, so a noun holding both "total" and "winner" resolves to Over.
        if (n.Contains("o/u") || n.Contains("over/under") || n.Contains("over-under") || n.Contains("total")) return StockMarketKind.Over;
        if (n.Contains("handicap") || n.Contains("spread")) return StockMarketKind.Handicap;
        if (n.Contains("match odds") || n.Contains("moneyline") || n.Contains("money line")) return StockMarketKind.MatchOdds;
        if (n.Contains("winner") || n.Contains("to win")) return StockMarketKind.Field;
        return StockMarketKind.Other;
    }

    public static string Display(string marketName, string eventName)
    {
        string noun = Strip(marketName, eventName);
        return noun.Length > 0 ? noun : "Match Odds";   // an empty noun means the fixture itself
    }

    /// <summary>
    /// The market noun: the collected name with every segment of fixture echo
    /// removed — a segment is echo when every word of it already occurs in the
    /// event's name, in any order.
    /// </summary>
    public static string Strip(string marketName, string eventName)
    {
        if (string.IsNullOrWhiteSpace(marketName)) return string.Empty;
        HashSet<string> words = Words(eventName);
        // With no event words nothing can be echo, so the whole name is kept.
        if (words.Count == 0) return marketName.Trim();
        List<string> kept = new();
        // Example: "Lakers vs. Celtics: O/U 220.5" under event "Lakers vs Celtics" drops the first
        // segment and keeps "O/U 220.5".
        foreach (string raw in marketName.Split(':'))
        {
            string segment = raw.Trim();
            if (segment.Length > 0 && !IsFixtureEcho(segment, words)) kept.Add(segment);
        }
        return string.Join(": ", kept);
    }

    private static bool IsFixtureEcho(string segment, HashSet<string> eventWords)
    {
        HashSet<string> words = Words(segment);
        // A segment of only punctuation or noise words counts as echo.
        if (words.Count == 0) return true;
        foreach (string w in words) if (!eventWords.Contains(w)) return false;
        return true;
    }

    private static HashSet<string> Words(string text)
    {
        HashSet<string> words = new(StringComparer.Ordinal);
        if (string.IsNullOrWhiteSpace(text)) return words;
        StringBuilder token = new();
        foreach (char c in text)
        {
            // Any other character splits the text, so "O/U" gives "o" and "u", and "220.5" gives
            // "220" and "5".
            if (char.IsLetterOrDigit(c)) token.Append(char.ToLowerInvariant(c));
            else Flush(token, words);
        }
        Flush(token, words);
        return words;
    }

    private static void Flush(StringBuilder token, HashSet<string> words)
    {
        if (token.Length == 0) return;
        string w = token.ToString();
        if (!Noise.Contains(w)) words.Add(w);
        token.Clear();
    }
}
