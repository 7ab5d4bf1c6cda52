using Xunit;
using System.Security.Cryptography;
using GalmeLia.Stock;
using Microsoft.Extensions.Logging;
using Polymarket.Stock;

namespace GalmeLia.Tests.PolyStock;

/// <summary>Shared bits of the Polymarket tests, which talk to the running stand-in (stubs/standin).</summary>
internal static class PolyKit
{
    // Condition ids of the stand-in's seed (stubs/StandIn/Polymarket/seed.json).
    public static readonly string Arsenal = Condition("b1"), BobBurns = Condition("a2"), Wta = Condition("c2"),
        Bitcoin = Condition("d1"), Rain = Condition("e1");

    private static string Condition(string pair) => "0x" + string.Concat(Enumerable.Repeat(pair, 32));

    public static CancellationToken Ct => TestContext.Current.CancellationToken;

    /// <summary>A fresh wallet key, so each test has its own account.</summary>
    public static string NewKey() => "0x" + Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32));

    /// <summary>The stock as GalmeLia.Api's StockFactory.GetStock(StockType.Polymarket, appId, apiKey, walletId, false, logger, logRaw) makes it.</summary>
    public static PolymarketStock NewStock(string? key, ILogger? logger = null, string? appId = null, string? walletId = null)
        => (PolymarketStock)new GalmeLia.Api.StockFactory().GetStock(StockType.Polymarket, appId, key, walletId, false, logger, logger is not null);

    /// <summary>A fresh account, logged in, its user stream given a moment to subscribe.</summary>
    public static async Task<PolymarketStock> LoggedInAsync(ILogger? logger = null)
    {
        var stock = NewStock(NewKey(), logger);
        Assert.True(await stock.LoginAsync(Ct));
        await Task.Delay(500, Ct);
        return stock;
    }

    /// <summary>Collects what an event raises, from any thread.</summary>
    public static List<T> Collect<T>(Action<Action<T>> subscribe)
    {
        var seen = new List<T>();
        subscribe(item => { lock (seen) seen.Add(item); });
        return seen;
    }

    /// <summary>The first collected item that matches, waiting up to ten seconds for it.</summary>
    public static async Task<T> Until<T>(List<T> seen, Func<T, bool> match)
    {
        for (var end = DateTime.UtcNow.AddSeconds(10); DateTime.UtcNow < end; await Task.Delay(50, Ct))
            lock (seen)
                foreach (var item in seen)
                    if (match(item)) return item;
        throw new TimeoutException("nothing matching arrived; seen " + seen.Count);
    }

    /// <summary>Keeps every formatted log line, raw request lines included.</summary>
    public sealed class ListLogger : ILogger
    {
        public readonly List<string> Lines = [];
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            lock (Lines) Lines.Add(formatter(state, exception));
        }
    }
}
