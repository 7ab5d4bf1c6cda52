namespace Polymarket.Stock.Browse;

/// <summary>
/// Only EndingSoon sorts ascending; any value not listed, including Volume24h, goes to volume24hr.
/// </summary>
public static class PolySorts
{
    // The wire name and which way it points.
    public static (string OrderBy, bool Ascending) Wire(PolySort sort) => sort switch
    {
        PolySort.Volume => ("volume", false),
        PolySort.Liquidity => ("liquidity", false),
        PolySort.Newest => ("startDate", false),
        PolySort.EndingSoon => ("endDate", true),
        PolySort.Competitive => ("competitive", false),
        PolySort.Start => ("startDate", true),
        _ => ("volume24hr", false)
    };
}
