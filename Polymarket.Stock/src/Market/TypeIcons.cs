/*
 * Picks a TypeIcon for a sport or category name. It searches the lower-cased name for each table
 * entry in order, takes the first one found, and gives Other when none is.
 */
namespace Polymarket.Stock.Market;

public static class TypeIcons
{
    // First match wins, so longer names come before their parts
    private static readonly (string Match, TypeIcon Icon)[] Map =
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

    /// <summary>
    /// Matching is by substring: "NFL Playoffs" hits "nfl", and "American Football" hits its full
    /// entry before "football". A short entry such as "f1" or "tech" also matches inside longer
    /// words.
    /// </summary>
    public static TypeIcon Resolve(string name)
    {
        // Null, empty or whitespace names give Other.
        if (string.IsNullOrWhiteSpace(name))
        {
            return TypeIcon.Other;
        }

        // Lower-cased because every table entry is lower case.
        var lower = name.ToLowerInvariant();
        foreach (var (match, icon) in Map)
        {
            if (lower.Contains(match))
            {
                return icon;
            }
        }

        return TypeIcon.Other;
    }
}
