using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Orders;
using GalmeLia.Tests.Engine;
using Polymarket.Engine.TennisPoint;
using Xunit;

namespace GalmeLia.Tests.TennisPoint;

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
