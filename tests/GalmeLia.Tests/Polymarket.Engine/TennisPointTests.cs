using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Tests.Engine;
using GalmeLia.Tests.PolyStock;
using Microsoft.Extensions.Logging.Abstractions;
using Polymarket.Engine.TennisPoint;
using Xunit;

namespace GalmeLia.Tests.TennisPoint;

// The tennis window's tests trade the same live match on the stand-in, so these run in their collection, one at a time.
[Collection("Markets")]
public sealed class TennisPointTests
{
    /// <summary>One set all, five games all; home (r1) serves.</summary>
    private static EngineScore Score(int homePoints, int awayPoints, StockGameTeam server = StockGameTeam.Home) =>
        new("m1", "r1", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 1, 1, 5, 5, homePoints, awayPoints, server);

    private static TennisPointTaskSetting Setting() => new()
    {
        Name = "tennis", EventId = "e1", MarketId = "m1", RunnerId = "r1", Size = 5m, MinEdgeTicks = 1,
    };

    [Fact]
    public async Task OnAScoreChangeItBacksTheServingFavouriteThenLaysAtTheModelsPrice()
    {
        var venue = new TestVenue();
        await using var engine = new TestEngine(venue, new TestStore());
        engine.Scores.Publish(Score(2, 2));
        var task = await engine.Host.StartAsync(Setting(), TestContext.Current.CancellationToken);
        await engine.IdleAsync();
        // The score standing at the start is not traded.
        Assert.Empty(venue.Placed);

        engine.Scores.Publish(Score(3, 2));
        await engine.IdleAsync();

        // A taker back at the best lay, matched at once, then the lay for what matched, below it.
        var orders = venue.Placed.ToArray();
        Assert.Equal(2, orders.Length);
        Assert.Equal((StockSide.Back, 1.50m, 5m, true, true), (orders[0].Side, orders[0].Price, orders[0].Size, orders[0].CancelUnmatched, orders[0].KeepInPlay));
        Assert.Equal((StockSide.Lay, 5m), (orders[1].Side, orders[1].Size));
        Assert.True(orders[1].Price < 1.50m);
        var worker = (TennisPointWorker)task.Workers["m1"];
        Assert.Equal(EngineWorkerPhase.ClosePosition, worker.Phase);

        // The lay matching closes the point with its profit.
        venue.Fill("2", 5m);
        await engine.IdleAsync();
        Assert.Equal(5m * (1.50m / orders[1].Price - 1m), worker.Pnl);
        Assert.Equal(EngineWorkerPhase.Idle, worker.Phase);
    }

    [Fact]
    public async Task AMakerEntryOnThePolymarketStandInIsCancelledWhenThePointEndsAndLaidOffWhenAnotherAccountFillsIt()
    {
        using var stock = await PolyKit.LoggedInAsync();
        using var other = await PolyKit.LoggedInAsync();
        await using var engine = new TestEngine(stock, new TestStore());
        // The stand-in's live ATP match; its house book is 0.59 bid, 0.69 offered, ten ticks apart.
        string market = "0x" + string.Concat(Enumerable.Repeat("c1", 32));
        // The other account buys 10.14 shares off the house offer and bids 0.60, where the maker entries rest.
        var theirs = (await new StockMarketManager(other, NullLogger.Instance).GetMarketAsync(market, PolyKit.Ct))!.Runner("3301001")!;
        await other.PlaceOrderAsync(theirs, new StockOrderRequest { Side = StockSide.Back, Price = 1m / 0.69m, Size = 7m }, PolyKit.Ct);
        var bid = (await other.PlaceOrderAsync(theirs, new StockOrderRequest { Side = StockSide.Back, Price = 1m / 0.6m, Size = 3m }, PolyKit.Ct)).Order!;
        EngineScore At(int homePoints) => new(market, "3301001", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 1, 0, 3, 2, homePoints, 1, StockGameTeam.Home);
        engine.Scores.Publish(At(1));
        var task = await engine.Host.StartAsync(new TennisPointTaskSetting
        {
            Name = "tennis", EventId = "e-atp-1", MarketId = market, RunnerId = "3301001", Size = 6m, AsMaker = true, MaxSpreadTicks = 20,
        }, TestContext.Current.CancellationToken);
        var worker = task.Workers[market];
        await TestEngine.UntilAsync(() => worker.PriceUpdate.BackPrice > 1m);

        // The maker back rests at the best back price.
        engine.Scores.Publish(At(2));
        await engine.IdleAsync();
        Assert.Single(await stock.GetOpenOrdersAsync(PolyKit.Ct));

        // The next score ends the point: the entry is cancelled on the exchange.
        engine.Scores.Publish(At(3));
        await engine.IdleAsync();
        Assert.Empty(await stock.GetOpenOrdersAsync(PolyKit.Ct));

        // The score read again is a new revision: the next entry rests, and the other account sells 10 shares into it.
        engine.Scores.Publish(At(3));
        await engine.IdleAsync();
        await TestEngine.UntilAsync(() => theirs.IfWin > theirs.IfLose);
        await other.PlaceOrderAsync(theirs, new StockOrderRequest { Side = StockSide.Lay, Price = 1m / 0.6m, Size = 6m }, PolyKit.Ct);

        // The entry's fill is booked and the exit lay placed for the 6 it matched.
        await TestEngine.UntilAsync(() => worker.Executors.TryGetValue(EngineExecutorRole.Exit, out var laid) && laid.Current is { BetId.Length: > 0 });
        var exit = worker.Executors[EngineExecutorRole.Exit];
        Assert.Equal(6m, exit.Size);
        Assert.Contains(await stock.GetOpenOrdersAsync(PolyKit.Ct), o => o.OrderId == exit.Current.BetId && o.Side == StockSide.Lay);
        await engine.Host.StopTaskAsync(task.Id);
        await other.CancelOrderAsync(bid.OrderId, PolyKit.Ct);
    }

    [Fact]
    public async Task NoBackWhileTheOtherSideServes()
    {
        var venue = new TestVenue();
        await using var engine = new TestEngine(venue, new TestStore());
        engine.Scores.Publish(Score(2, 2, StockGameTeam.Away));
        await engine.Host.StartAsync(Setting(), TestContext.Current.CancellationToken);
        await engine.IdleAsync();

        engine.Scores.Publish(Score(2, 3, StockGameTeam.Away));
        await engine.IdleAsync();

        Assert.Empty(venue.Placed);
    }
}
