using GalmeLia.Stock;

namespace GalmeLia.Api;

/// <summary>
/// Stocks compiled into this host, derived once from the projects the build actually references.
/// </summary>
public static class StockCatalog
{
    public static IReadOnlyList<StockType> Available { get; } = Build();

    private static StockType[] Build()
    {
        var types = new List<StockType>(6);
        #if POLYMARKET_STOCK
        types.Add(StockType.Polymarket);
        #endif
        #if BETDEX_STOCK
        types.Add(StockType.BetDex);
        #endif
        #if BETSX_STOCK
        types.Add(StockType.BetSx);
        #endif
        #if KRAKEN_STOCK
        types.Add(StockType.Kraken);
        #endif
        #if BETFAIR_STOCK
        types.Add(StockType.Betfair);
        #endif
        #if BINANCE_STOCK
        types.Add(StockType.Binance);
        #endif
        return types.ToArray();
    }

    public static bool Has(StockType type) => Available.Contains(type);

    /// <summary>Exactly one stock compiled in: single-stock presentation, no picker.</summary>
    public static bool IsSingleStock => Available.Count == 1;

    public static bool HasBetDex => Has(StockType.BetDex);
    public static bool HasBetSx => Has(StockType.BetSx);
    public static bool HasPolymarket => Has(StockType.Polymarket);
    public static bool HasKraken => Has(StockType.Kraken);
    public static bool HasBetfair => Has(StockType.Betfair);
    public static bool HasBinance => Has(StockType.Binance);
    public static bool HasChoice => Available.Count(v => v != StockType.Kraken && v != StockType.Binance) > 1;
}
