/*
 * Maps free-text category or sport names to an icon role. It scans Map in order and returns the
 * icon of the first needle contained in the lowercased name, or Other when the name is blank or
 * nothing matches.
 */
namespace Polymarket.Stock.Market;

/// <summary>Neutral icon role keys for categories and sports.</summary>
public enum TypeIcon
{
    /// <summary>
    /// This is the default value, and the fallback that Resolve returns.
    /// </summary>
    Other,
    Politics,
    Elections,
    Geopolitics,
    World,
    Economy,
    Finance,
    Crypto,
    Tech,
    Culture,
    News,
    Sports,
    Soccer,
    Basketball,
    Baseball,
    AmericanFootball,
    IceHockey,
    Tennis,
    Combat,
    Golf,
    Cricket,
    Racing,
    Esports,
}

public static class TypeIcons
{
    // Specific needles first: broader ones occur inside them ("esports"
    // contains "sport", "american football" the "football" Soccer also
    // keys on).
    static readonly (string Needle, TypeIcon Icon)[] Map =
    [
        ("american football", TypeIcon.AmericanFootball), ("nfl", TypeIcon.AmericanFootball),
        ("ice hockey", TypeIcon.IceHockey), ("hockey", TypeIcon.IceHockey), ("nhl", TypeIcon.IceHockey),
        ("basketball", TypeIcon.Basketball), ("nba", TypeIcon.Basketball),
        ("baseball", TypeIcon.Baseball), ("mlb", TypeIcon.Baseball),
        ("soccer", TypeIcon.Soccer), ("football", TypeIcon.Soccer), ("epl", TypeIcon.Soccer),
        ("tennis", TypeIcon.Tennis),
        ("mma", TypeIcon.Combat), ("ufc", TypeIcon.Combat), ("boxing", TypeIcon.Combat),
        ("golf", TypeIcon.Golf), ("cricket", TypeIcon.Cricket),
        ("racing", TypeIcon.Racing), ("f1", TypeIcon.Racing), ("formula", TypeIcon.Racing),
        ("esports", TypeIcon.Esports), ("e-sports", TypeIcon.Esports),
        ("election", TypeIcon.Elections), ("geopolitic", TypeIcon.Geopolitics), ("politics", TypeIcon.Politics),
        ("crypto", TypeIcon.Crypto), ("finance", TypeIcon.Finance), ("economy", TypeIcon.Economy),
        ("tech", TypeIcon.Tech), ("culture", TypeIcon.Culture), ("news", TypeIcon.News), ("world", TypeIcon.World),
        ("sport", TypeIcon.Sports),
    ];

    public static TypeIcon Resolve(string? name)
    {
        if (string.IsNullOrWhiteSpace(name)) return TypeIcon.Other;

        // Matching is plain substring, so a needle found inside a longer word also counts.
        var lower = name.ToLowerInvariant();
        // Order settles overlaps. "NFL Football" hits "nfl" first and gets AmericanFootball,
        // "Geopolitics" hits "geopolitic" before "politics", and "World Sports" gets World because
        // "world" precedes "sport".
        foreach (var (needle, icon) in Map)
            if (lower.Contains(needle)) return icon;

        return TypeIcon.Other;
    }
}
