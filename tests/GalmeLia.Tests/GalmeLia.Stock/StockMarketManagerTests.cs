/*
 * Checks how StockMarketManager fills its cache from a venue. A market is loaded once, with its
 * order history folded into its runners, and stream updates reach only markets already cached. A
 * failed history read is tried again on the next call. A link coming back Up after a loss re-reads
 * only the orders still live. FakeStock's counters and hand-raised events show what the manager
 * asked for and when.
 */
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GalmeLia.Tests.StockModel;

public class StockMarketManagerTests
{
    [Fact]
    public async Task GetMarketAsync_caches_the_market_and_restores_its_order_history_once()
    {
        var stock = new FakeStock();
        stock.History.Add(FakeStock.Order("o1", StockOrderStatus.Live, FakeStock.Trade("t1", 4m)));
        var manager = new StockMarketManager(stock, NullLogger.Instance);
        var changed = new List<string>();
        // Records each order the manager reports as changed; after the load, only o1 should
        // appear, once.
        manager.OrderChanged += (_, order) => changed.Add(order.OrderId);

        var market = await manager.GetMarketAsync("e1", "m1", TestContext.Current.CancellationToken);
        // This lookup passes only the market id and must return the same instance without a second
        // history read, so HistoryReads stays 1.
        var again = await manager.GetMarketAsync("m1", TestContext.Current.CancellationToken);

        Assert.Same(market, again);
        Assert.Same(market, manager.GetEvent("e1")!.GetMarket("m1"));
        Assert.Equal(["r1", "r2"], market!.Runners.Select(r => r.Id));
        var order = market.Runner("r1")!.Order("o1")!;
        Assert.Equal(StockOrderStatus.Live, order.Status);
        // Matched comes from the history's trade t1 of 4.
        Assert.Equal(4m, order.Matched);
        Assert.Equal(1, stock.HistoryReads);
        Assert.Equal(["o1"], changed);

        // A stream update for a market not in the cache is dropped; one for m1 reaches the order.
        stock.Push(FakeStock.Order("o9", StockOrderStatus.Live));
        stock.Push(new StockOrderUpdate { OrderId = "x", MarketId = "other", RunnerId = "r1", Status = StockOrderStatus.Live });
        // The fill t2 of 6 adds to t1's 4, giving 10.
        stock.Push(new StockFillUpdate { OrderId = "o1", MarketId = "m1", RunnerId = "r1", Trade = FakeStock.Trade("t2", 6m) });
        Assert.Equal(10m, order.Matched);
        // o9 was not in the history, but it targets the cached m1, so the stream update creates it
        // on r1.
        Assert.NotNull(market.Runner("r1")!.Order("o9"));
        Assert.Null(market.Runner("r1")!.Order("x"));
    }

    [Fact]
    public async Task A_failed_history_read_is_retried_by_the_next_call()
    {
        var stock = new FakeStock { FailHistory = true };
        var manager = new StockMarketManager(stock, NullLogger.Instance);

        // The first call passes the venue's error through to the caller.
        await Assert.ThrowsAsync<HttpRequestException>(() => manager.GetMarketAsync("e1", "m1", TestContext.Current.CancellationToken));
        stock.FailHistory = false;
        await manager.GetMarketAsync("e1", "m1", TestContext.Current.CancellationToken);

        // One read that failed plus one retry.
        Assert.Equal(2, stock.HistoryReads);
    }

    [Fact]
    public async Task After_a_reconnect_only_live_orders_are_read_again()
    {
        var stock = new FakeStock();
        stock.History.Add(FakeStock.Order("live", StockOrderStatus.Live));
        stock.History.Add(FakeStock.Order("done", StockOrderStatus.Cancelled));
        var manager = new StockMarketManager(stock, NullLogger.Instance);
        var market = await manager.GetMarketAsync("e1", "m1", TestContext.Current.CancellationToken);
        // Account state that the manager should pick up when it re-reads "live" after the
        // reconnect.
        stock.OnAccount["live"] = FakeStock.Order("live", StockOrderStatus.Matched, FakeStock.Trade("t1", 10m));

        stock.SetLink(StockLink.Up);          // no loss before: nothing is read
        stock.SetLink(StockLink.Disconnected);
        stock.SetLink(StockLink.Up);

        // "done" is cancelled and is not read; "live" is read once, and only on the Up that
        // follows Disconnected.
        Assert.Equal(["live"], stock.OrderReads);
        Assert.Equal(StockOrderStatus.Matched, market!.Runner("r1")!.Order("live")!.Status);
    }
}
