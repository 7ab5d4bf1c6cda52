/*
 * Creates a stock client for a StockType; the configured overload builds one through the plain
 * overload, then sets sandbox, logging and credentials on it.
 */
using Betfair.Stock;
using SyvoBex.Stock;
using BetSx.Stock;
using Polymarket.Stock;
using GalmeLia.Stock;

namespace GalmeLia.Api;

public class StockFactory
{
    public IStock GetStock(StockType stockType)
    {
        // Kraken, Binance and any other value throw ArgumentException, so only these four types
        // can be created.
        return stockType switch
        {
            StockType.Polymarket => new PolymarketStock(),
            StockType.BetDex => new BetDexStock(),
            StockType.BetSx => new BetSxStock(),
            StockType.Betfair => new BetfairStock(),
            _ => throw new ArgumentException($"Stock type {stockType} is not part of this build"),
        };
    }

    public IStock GetStock(StockType stockType, string? appId, string? apiKey, string? walletId, bool useSandbox = false,
        Microsoft.Extensions.Logging.ILogger? logger = null, bool logRaw = false)
    {
        var stock = GetStock(stockType);
        // The cast assumes every stock built above derives from BetStock.
        var basic = (BetStock)stock;
        basic.UseSandbox = useSandbox;
        basic.LogRaw = logRaw;
        // A null logger leaves the stock's existing logger unchanged.
        if (logger != null) basic.Logger = logger;
        basic.SetCredentials(appId, apiKey, walletId);
        return stock;
    }
}
