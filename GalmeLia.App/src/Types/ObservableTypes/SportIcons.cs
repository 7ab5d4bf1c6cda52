using System.Collections.Generic;
using System.Text;

namespace GalmeLia.App.Types.ObservableTypes;

// Lucide icon names for a market's sport or category. Resolution is by
// case-insensitive word match so "Basketball" matches "college basketball" etc.
public static class SportIcons
{
    /// <summary>
    /// Returned when no keyword matches, including for a null, empty or whitespace name.
    /// </summary>
    public const string Fallback = "CircleDot";

    /// <summary>
    /// Scans Map in declaration order, so a broader key listed earlier shadows later ones: "sports"
    /// sits after the individual sports so "basketball sports" still gets "Target".
    /// </summary>
    public static string Resolve(string name)
    {
        foreach (var entry in Map)
        {
            var key = entry.sport;
            var icon = entry.icon;
            if (Matches(name, key))
                return icon;
        }
        return Fallback;
    }

    // Same lookup but returns the sport's artwork file (without the .svg
    // extension), or null when the sport has no artwork - the item then keeps
    // its plain Lucide icon.
    public static string? Picture(string name)
    {
        // Null until some key matches; stays null for a blank name because Matches rejects it.
        string? best = null;
        // Only a strictly longer key replaces the current pick, so among equal-length matches the
        // earlier entry in Art wins.
        int bestLength = 0;
        foreach (var entry in Art)
        {
            var key = entry.sport;
            var file = entry.file;
            // longest-match wins ("table tennis" over "tennis")
            if (key.Length > bestLength && Matches(name, key))
            {
                best = file;
                bestLength = key.Length;
            }
        }
        return best == null ? null : "avares://GalmeLia.App/Assets/Sport/" + best + ".svg";
    }

    // True if `name` contains the exact word sequence of `key`; the final word
    // may end there or continue as a longer word ("hockey" matches "ice hockey"
    // and "hockeyball", "econom" matches "economy").
    private static bool Matches(string name, string key)
    {
        // Guards Words against null; a blank name never matches any key.
        if (string.IsNullOrWhiteSpace(name)) return false;
        var words = Words(name);
        // Keys are expected to be lower case with single spaces, since name words are lower-cased
        // but keys are compared ordinally as written.
        var keyWords = key.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Slides a window of keyWords.Length words; a key with more words than the name never
        // matches.
        for (int start = 0; start + keyWords.Length <= words.Count; start++)
        {
            bool ok = true;
            for (int k = 0; k < keyWords.Length && ok; k++)
            {
                var word = words[start + k];
                // Only the last key word is a prefix test, so "econom" matches "economics" while
                // "table" in "table tennis" must be the whole word.
                ok = k == keyWords.Length - 1
                    ? word.StartsWith(keyWords[k], System.StringComparison.Ordinal)
                    : word == keyWords[k];
            }
            if (ok) return true;
        }
        return false;
    }

    // lower-cased runs of letters/digits ("NFL" -> "nfl", "Ice Hockey" -> ["ice","hockey"])
    private static List<string> Words(string name)
    {
        var words = new List<string>();
        var sb = new StringBuilder();
        // Lowercasing first makes the match case-insensitive ("NFL" becomes "nfl").
        var lower = name.ToLowerInvariant();
        for (int i = 0; i < lower.Length; i++)
        {
            char c = lower[i];
            // Any non-letter/digit splits words, so "e-sports" gives ["e","sports"] and no longer
            // matches "esport".
            if (char.IsLetterOrDigit(c))
                sb.Append(c);
            else if (sb.Length > 0)
            {
                words.Add(sb.ToString());
                sb.Clear();
            }
        }
        // Flushes the last word when the name ends with a letter or digit.
        if (sb.Length > 0) words.Add(sb.ToString());
        return words;
    }

    // keyword -> Lucide icon name; the first matching key wins
    private static readonly (string sport, string icon)[] Map = new[]
    {
        ("soccer", "Goal"),
        ("football", "Goal"),
        ("volleyball", "Volleyball"),
        ("basketball", "Target"),
        ("tennis", "CircleDot"),
        ("baseball", "Diamond"),
        ("cricket", "Fence"),          // no cricket bat in Lucide
        ("hockey", "Disc3"),            // puck-like
        ("rugby", "Egg"),
        ("golf", "FlagTriangleRight"),
        ("boxing", "Swords"),
        ("mma", "Swords"),
        ("ufc", "Swords"),
        ("fight", "Swords"),
        ("cycling", "Bike"),
        ("motor", "CarFront"),
        ("racing", "CarFront"),
        ("formula", "CarFront"),
        ("esport", "Gamepad2"),
        ("gaming", "Gamepad2"),
        ("sports", "Trophy"),
        ("geopolitic", "Globe"),
        ("politic", "Landmark"),
        ("election", "Vote"),
        ("crypto", "Bitcoin"),
        ("bitcoin", "Bitcoin"),
        ("finance", "ChartCandlestick"),
        ("earnings", "ChartNoAxesCombined"),
        ("econom", "Banknote"),
        ("tech", "Cpu"),
        ("culture", "Clapperboard"),
        ("science", "FlaskConical"),
        ("world", "Earth"),
        ("weather", "CloudRain")
    };

    // sport keyword -> artwork file id (Assets/Sport/{id}.svg). Only sports
    // whose artwork is in the bundle are listed; everything else keeps its
    // plain Lucide icon. Longest match wins.
    private static readonly (string sport, string file)[] Art = new[]
    {
        ("soccer", "1"),
        ("tennis", "2"),
        ("table tennis", "72382"),
        ("golf", "3"),
        ("cricket", "4"),
        ("rugby", "5"),
        ("boxing", "6"),
        ("mma", "6"),
        ("ufc", "6"),
        ("horse", "7"),
        ("horse racing", "7"),
        ("motor", "8"),
        ("formula", "8"),
        ("racing", "8"),
        ("handball", "1477"),
        ("darts", "3503"),
        ("greyhound", "4339"),
        ("snooker", "6422"),
        ("nfl", "6423"),
        ("american football", "6423"),
        ("baseball", "7511"),
        ("basketball", "7522"),
        ("hockey", "7524"),
        ("esport", "27454571"),
        ("gaming", "27454571"),
        ("volleyball", "998917"),
        ("financ", "6231")
    };
}
