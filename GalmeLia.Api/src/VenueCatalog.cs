using System.Collections.Generic;
using System.Linq;
using GalmeLia.Stock;

namespace GalmeLia.Api;

/// <summary>
/// Single source of truth for the StockType enum and the venues available in this build.
/// </summary>
public static class VenueCatalog
{
    /// <summary>
    /// Built once on first use of the class, so the list is fixed for the process.
    /// </summary>
    public static IReadOnlyList<StockType> Available { get; } = Build();

    public static bool Has(StockType type) => Available.Contains(type);

    /// <summary>
    /// True in this build, since Build adds only Polymarket.
    /// </summary>
    public static bool IsSingleVenue => Available.Count == 1;
    public static bool HasBetDex => Has(StockType.BetDex);
    public static bool HasBetSx => Has(StockType.BetSx);
    public static bool HasPolymarket => Has(StockType.Polymarket);

    private static StockType[] Build()
    {
        // Capacity matches the three StockType members.
        var list = new List<StockType>(3);
        list.Add(StockType.Polymarket);
        return list.ToArray();
    }
}
