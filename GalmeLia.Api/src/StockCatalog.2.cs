#pragma warning disable format

using System.Collections.Generic;
using System.Linq;
using Stock.BetDex;
using Stock.Betfair;
using Stock.Polymarket;
using Trading;

namespace GalmeLia.Api;

/// <summary>
/// Source-of-truth for which vendor stocks the bot ships with, surfaced here so
/// downstream handlers can decide UI affordances per-stock.
/// </summary>
public static class StockCatalog
{
    /// <summary>Built-in stocks.</summary>
    public static IReadOnlyList<StockType> Available { get; } = Build();

    public static bool Has(StockType type) => Available.Contains(type);
    /// <summary>
    /// Counts every built-in venue, Kraken included. The list has three entries, so this is false.
    /// </summary>
    public static bool IsSingleStock => Available.Count == 1;
    public static bool HasBetDex => Has(StockType.BetDex);
    /// <summary>
    /// BetSx and Kraken are not in the built list, so these two report false.
    /// </summary>
    public static bool HasBetSx => Has(StockType.BetSx);
    public static bool HasPolymarket => Has(StockType.Polymarket);
    public static bool HasKraken => Has(StockType.Kraken);
    public static bool HasBetfair => Has(StockType.Betfair);
    /// <summary>
    /// Kraken is left out of the count, so a second venue offers a choice only when it is not
    /// Kraken. With BetDex, Polymarket and Betfair built in the count is 3, so this is true.
    /// </summary>
    public static bool HasChoice => Available.Count(v => v != StockType.Kraken) > 1;

    private static StockType[] Build() => [
        StockType.BetDex,
        StockType.Polymarket,
        StockType.Betfair
    ];
}
