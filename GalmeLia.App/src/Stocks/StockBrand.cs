/*
 * Maps an optional StockType to a display name and to an avares asset URI for its logo. Any value
 * not matched, including null, BetDexSports and TennisLive, falls back to Polymarket in both
 * methods.
 */
using GalmeLia.Stock;

namespace GalmeLia.App.Stocks;

public static class StockBrand
{
    public static string Name(StockType? stock)
    {
        return stock switch
        {
            StockType.BetDex => "BETDEX",
            StockType.BetSx => "SX Bet",
            StockType.Betfair => "Betfair",
            _ => "Polymarket",
        };
    }

    public static string Logo(StockType? stock)
    {
        return stock switch
        {
            StockType.BetDex => "avares://GalmeLia.App/Assets/Stocks/betdex-logo.svg",
            StockType.Betfair => "avares://GalmeLia.App/Assets/Stocks/betfair-logo.svg",
            StockType.BetSx => "avares://GalmeLia.App/Assets/Stocks/betsx.svg",
            _ => "avares://GalmeLia.App/Assets/Stocks/polymarket-logo.svg",
        };
    }
}
