/*
 * Turns a sort choice into a wire field and direction. Only EndingSoon ascends, and any unlisted
 * value falls back to volume24hr, descending.
 */
namespace Polymarket.Stock;

public static class PolySorts
{
    /// <summary>Wire field and direction for a sort choice.</summary>
    public static (string field, bool ascending) Wire(PolySort sort) => sort switch
    {
        PolySort.Volume => ("volume", false),
        PolySort.Liquidity => ("liquidity", false),
        PolySort.Newest => ("startDate", false),
        PolySort.EndingSoon => ("endDate", true),
        PolySort.Competitive => ("competitive", false),
        _ => ("volume24hr", false)
    };
}
