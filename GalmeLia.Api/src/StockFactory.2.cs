using System;
using Microsoft.Extensions.Logging;
using GalmeLia.Stock;

namespace GalmeLia.Api;

public class StockFactory
{
    public IStock GetStock(StockType stockType)
    {
        if (stockType == StockType.Polymarket)
            return new Polymarket.Stock.PolymarketStock();
        throw new ArgumentException($"Stock type {stockType} is not part of this build");
    }

    /// <summary>
    /// Constructs the venue stock and applies the caller's credentials,
    /// the sandbox flag and, when given, a logger.
    /// </summary>
    public IStock GetStock(
        StockType stockType,
        string? appId,
        string? apiKey,
        string? walletId,
        bool useSandbox,
        ILogger? logger = null)
    {
        var stock = GetStock(stockType);

        // The cast assumes every stock the factory builds derives from BetStock; any other IStock
        // would throw InvalidCastException here.
        var betStock = (BetStock)stock;
        betStock.UseSandbox = useSandbox;
        // A null logger leaves the stock's existing logger in place.
        if (logger is not null)
            betStock.Logger = logger;
        // Credentials are set after the sandbox flag.
        betStock.SetCredentials(appId, apiKey, walletId);

        return stock;
    }
}
