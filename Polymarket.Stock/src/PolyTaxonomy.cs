/*
 * Builds browse-node ids from a category and a sport. The category's slug forms the branch, and
 * only for Sports is a league tag id appended after a pipe.
 */
using GalmeLia.Stock.Discovery;

namespace Polymarket.Stock;

/// <summary>Live Gamma's native browse groups and sport-league tags.</summary>
public static class PolyTaxonomy
{
    /// <summary>
    /// For example, Sports with Basketball gives branch "sports|28", while Sports with All, or
    /// Politics with any sport, gives just the slug.
    /// </summary>
    public static string NodeId(PolyCategoryType category, PolySportType sport)
    {
        var branch = Slug(category);
        if (category == PolyCategoryType.Sports)
        {
            // TagId is called only under Sports, so an undefined sport value throws only there.
            var tag = TagId(sport);
            if (tag != null) branch += "|"+tag;
        }
        // The finished branch is passed to StockNodeId.Make under the "t" prefix.
        return StockNodeId.Make("t", branch);
    }

    /// <summary>
    /// Undefined enum values throw ArgumentOutOfRangeException. Culture maps to "pop-culture",
    /// unlike its enum name.
    /// </summary>
    public static string Slug(PolyCategoryType category) => category switch
    {
        PolyCategoryType.Politics => "politics",
        PolyCategoryType.Sports => "sports",
        PolyCategoryType.Crypto => "crypto",
        PolyCategoryType.Finance => "finance",
        PolyCategoryType.Geopolitics => "geopolitics",
        PolyCategoryType.Earnings => "earnings",
        PolyCategoryType.Tech => "tech",
        PolyCategoryType.Culture => "pop-culture",
        PolyCategoryType.World => "world",
        PolyCategoryType.Economy => "economy",
        PolyCategoryType.Science => "science",
        PolyCategoryType.Elections => "elections",
        _ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
    };

    /// <summary>Sport-league tag ids; null for all sports.</summary>
    public static string? TagId(PolySportType sport) => sport switch
    {
        PolySportType.All => null,
        PolySportType.Baseball => "678",
        PolySportType.Basketball => "28",
        PolySportType.Boxing => "683",
        PolySportType.CollegeFootball => "100351",
        PolySportType.Cricket => "517",
        PolySportType.Esports => "64",
        PolySportType.Formula1 => "435",
        PolySportType.Hockey => "100088",
        PolySportType.Nfl => "450",
        PolySportType.Soccer => "100350",
        PolySportType.Tennis => "864",
        PolySportType.Ufc => "279",
        _ => throw new ArgumentOutOfRangeException(nameof(sport), sport, null)
    };
}
