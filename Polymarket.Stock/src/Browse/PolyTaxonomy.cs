/*
 * Builds discovery node ids from a category and a sport. The id starts from the category's slug,
 * and a pipe plus the sport's tag id is added only when the category is Sports and the sport is
 * not All. StockNodeId.Make then wraps the result with the prefix t. Slug and TagId are also
 * public on their own and throw for any value outside their enums.
 */
using GalmeLia.Stock.Discovery;

namespace Polymarket.Stock.Browse;

// A node's id is made of these two and nothing else.
public static class PolyTaxonomy
{
    public static string NodeId(PolyCategoryType category, PolySportType sport)
    {
        var slug = Slug(category);

        // The sport is ignored outside Sports, so Politics with Soccer gives the same id as
        // Politics alone, while Sports with Soccer gives sports|100350.
        if (category == PolyCategoryType.Sports && TagId(sport) is { } tag) slug += '|' + tag;

        return StockNodeId.Make("t", slug);
    }

    /// <summary>
    /// Culture maps to pop-culture, the only slug that is not just the lowercased name.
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

    /// <summary>
    /// All returns null, which is what makes NodeId add no suffix.
    /// </summary>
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
        _ => throw new ArgumentOutOfRangeException(nameof(sport), sport, null),
    };
}
