namespace GalmeLia.Stock;

/// The exchange a feed talks to.
public enum StockType
{
    /// <summary>
    /// Numbered from one, so a zero value matches no exchange.
    /// </summary>
    BetDex = 1,
    BetSx = 2,
    Polymarket = 3,
    Kraken = 4,
    Betfair = 5,
    Binance = 6,
    /// <summary>The offline simulated exchange of GalmeLia.Replay.</summary>
    Replay = 7,
    /// <summary>The live tennis score service.</summary>
    TennisLive = 8,
    /// <summary>BetDEX's sports book.</summary>
    BetDexSports = 9,
    BSX = BetSx,
}
