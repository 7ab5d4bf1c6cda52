/*
 * Maps a free-text category label to a TypeIcon by a case-insensitive substring search over an
 * ordered keyword table, falling back to Other when nothing matches.
 */
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// Category icon from a label: the first keyword the label contains wins,
/// so the more specific keywords come first.
/// </summary>
public static class TypeIcons
{
    /// <summary>
    /// Order decides ties between overlapping needles: "American Football" hits "american football"
    /// before "football" reaches Soccer, "geopolitics" hits "geopolitic" before "politics", and
    /// "esports" is caught before the closing "sport".
    /// </summary>
    private static readonly (string Needle, TypeIcon Icon)[] Map =
    {
        ("american football", TypeIcon.AmericanFootball), ("nfl", TypeIcon.AmericanFootball),
        ("ice hockey",   TypeIcon.IceHockey),   ("hockey", TypeIcon.IceHockey),  ("nhl", TypeIcon.IceHockey),
        ("basketball",   TypeIcon.Basketball),  ("nba", TypeIcon.Basketball),
        ("baseball",     TypeIcon.Baseball),    ("mlb", TypeIcon.Baseball),
        ("soccer",       TypeIcon.Soccer),      ("football", TypeIcon.Soccer),     ("epl", TypeIcon.Soccer),
        ("tennis",       TypeIcon.Tennis),
        ("mma",          TypeIcon.Combat),      ("ufc", TypeIcon.Combat),          ("boxing", TypeIcon.Combat),
        ("golf",         TypeIcon.Golf),
        ("cricket",      TypeIcon.Cricket),
        ("racing",       TypeIcon.Racing),      ("f1", TypeIcon.Racing),           ("formula", TypeIcon.Racing),
        ("esports",      TypeIcon.Esports),     ("e-sports", TypeIcon.Esports),
        ("election",     TypeIcon.Elections),
        ("geopolitic",   TypeIcon.Geopolitics),
        ("politics",     TypeIcon.Politics),
        ("crypto",       TypeIcon.Crypto),
        ("finance",      TypeIcon.Finance),
        ("economy",      TypeIcon.Economy),
        ("tech",         TypeIcon.Tech),
        ("culture",      TypeIcon.Culture),
        ("news",         TypeIcon.News),        ("world", TypeIcon.World),
        ("sport",        TypeIcon.Sports),
    };

    public static TypeIcon Resolve(string name)
    {
        // Null, empty or whitespace labels return Other without scanning.
        if (string.IsNullOrWhiteSpace(name)) return TypeIcon.Other;
        // Every needle is lowercase, so lowering the label makes the match ignore its casing.
        string n = name.ToLowerInvariant();
        // Matching is plain substring, not whole words, so a needle inside a longer word also
        // counts.
        foreach (var (needle, icon) in Map)
            if (n.Contains(needle)) return icon;
        return TypeIcon.Other;
    }
}
