/*
 * Each test drives an engine host against a test venue and a test store. A limit task is started,
 * the engine is awaited until idle, fills are pushed from the venue, and then the host's tasks,
 * workers, executors, store rows and journal are checked. The restart tests pass one venue and one
 * store to two engines in turn, so the second engine's RestoreAsync sees only what the first one
 * left behind. Other tests cover a second start on the same market racing a stop, an order the
 * venue refuses, and a market the venue lacks.
 */
using GalmeLia.Engine.Actions;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using Xunit;

namespace GalmeLia.Tests.Engine;

public sealed class EngineHostTests
{
    /// <summary>
    /// A back order of 10 at 2.0 on runner r1 of market m1. Each call builds a new setting, so a
    /// test can change MarketId without touching the others.
    /// </summary>
    private static LimitTaskSetting Limit() => new()
    {
        Name = "limit", EventId = "e1", MarketId = "m1", RunnerId = "r1", Side = StockSide.Back, Price = 2.0m, Size = 10m,
    };

    [Fact]
    public async Task LimitTaskPlacesOneOrderTracksItsFillsAndCancelsTheRestOnStop()
    {
        var venue = new TestVenue();
        // IdleAsync is awaited after each start or fill and before the asserts, so the engine has
        // handled what was just sent.
        await using var engine = new TestEngine(venue, new TestStore());

        var task = await engine.Host.StartAsync(Limit(), TestContext.Current.CancellationToken);
        await engine.IdleAsync();

        var placed = Assert.Single(venue.Placed);
        Assert.Equal((StockSide.Back, 2.0m, 10m), (placed.Side, placed.Price, placed.Size));
        // The custom order id links the venue order to the worker for m1 and to the task, through
        // EngineOrderRef.For.
        Assert.Equal(EngineOrderRef.For(task.Workers["m1"].Id, task.Id), placed.CustomOrderId);

        // The first order the test venue takes has bet id "1". A fill of 4 of its 10 leaves 6
        // unmatched.
        venue.Fill("1", 4m);
        await engine.IdleAsync();
        var executor = task.Workers["m1"].Executors[EngineExecutorRole.Entry];
        Assert.Equal(4m, executor.Fill.SizeMatched);
        // After a partial fill, the current order shows Traded.
        Assert.Equal(EngineOrderStatus.Traded, executor.Current!.Status);

        await engine.Host.StopTaskAsync(task.Id);

        // Stopping the task cancels the still-open order "1". The cancelling action kept in the
        // store carries the 4 already matched.
        Assert.Equal(["1"], venue.Cancelled);
        Assert.Equal(EngineTaskStatus.Cancelled, task.Status);
        Assert.Empty(engine.Host.Tasks);
        Assert.False(engine.Store.Tasks[task.Id].IsActive);
        var journal = engine.Journal.Snapshot();
        Assert.Contains(journal, e => e.Kind == EngineJournalKind.Order && e.Status == nameof(EngineOrderStatus.Placing));
        Assert.Contains(journal, e => e.Kind == EngineJournalKind.Worker && e.Status == nameof(EngineWorkerStatus.Cancelled));
        Assert.Contains(engine.Store.Actions, a => a.ActionType == (int)EngineActionType.OrderCancelling && a.FillMatched == 4m);
    }

    [Fact]
    public async Task RestartRestoresTheTaskFromTheStoreAndTheMarketPollClosesItsWorker()
    {
        var venue = new TestVenue();
        var store = new TestStore();
        long taskId;
        // The first engine is disposed before the second is built, so the second knows the task
        // only through the store and the venue.
        await using (var first = new TestEngine(venue, store))
        {
            taskId = (await first.Host.StartAsync(Limit(), TestContext.Current.CancellationToken)).Id;
            await first.IdleAsync();
            venue.Fill("1", 4m);
            await first.IdleAsync();
        }

        await using var second = new TestEngine(venue, store);
        await second.Host.RestoreAsync(TestContext.Current.CancellationToken);
        await second.IdleAsync();

        var task = Assert.Single(second.Host.Tasks);
        Assert.Equal(taskId, task.Id);
        var executor = task.Workers["m1"].Executors[EngineExecutorRole.Entry];
        // The live order is taken back with its fill, not placed again.
        Assert.Single(venue.Placed);
        Assert.Equal(4m, executor.Fill.SizeMatched);
        Assert.Equal("1", executor.Current!.BetId);

        // Once the venue reports the market closed, the market poll finishes the worker with
        // reason MarketClosed, its order is cancelled and the task completes.
        venue.State = StockMarketState.Closed;
        await TestEngine.UntilAsync(() => task.Status.IsFinished());

        var worker = task.Workers["m1"];
        Assert.Equal((EngineWorkerStatus.Completed, EngineWorkerReason.MarketClosed), (worker.Status, worker.Reason));
        Assert.Equal(["1"], venue.Cancelled);
        Assert.Equal(EngineTaskStatus.Completed, task.Status);
    }

    [Fact]
    public async Task ARestoredLimitWithoutItsOrderRePlacesOnlyTheUnmatchedRest()
    {
        var venue = new TestVenue();
        var store = new TestStore();
        await using (var first = new TestEngine(venue, store))
        {
            await first.Host.StartAsync(Limit(), TestContext.Current.CancellationToken);
            await first.IdleAsync();
            venue.Fill("1", 4m);
            await first.IdleAsync();
        }
        // The executor row keeps its fill; the order rows are gone.
        store.Orders.Clear();

        await using var second = new TestEngine(venue, store);
        await second.Host.RestoreAsync(TestContext.Current.CancellationToken);
        await second.IdleAsync();

        // With no order rows left, the restored executor places only the unmatched part: 10 at
        // first, 4 matched, so 10 - 4 = 6.
        Assert.Equal([10m, 6m], venue.Placed.Select(p => p.Size));
    }

    [Fact]
    public async Task ATaskOpeningOnAMarketKeepsItsUpdatesWhenTheLastTaskThereStopsMeanwhile()
    {
        var venue = new TestVenue();
        var store = new TestStore();
        await using var engine = new TestEngine(venue, store);
        var first = await engine.Host.StartAsync(Limit(), TestContext.Current.CancellationToken);
        await engine.IdleAsync();

        // The second task's worker waits after it got the shared market and before it listens to it.
        store.Hold = new(TaskCreationOptions.RunContinuationsAsynchronously);
        var starting = engine.Host.StartAsync(Limit(), TestContext.Current.CancellationToken);
        // Waiting is signalled once the second worker reaches the hold. Stopping the first task
        // then takes away the last task on m1 before the second one listens.
        await store.Waiting.Task.WaitAsync(TimeSpan.FromSeconds(10), TestContext.Current.CancellationToken);
        await engine.Host.StopTaskAsync(first.Id);
        // Releasing the hold lets the second worker go on. Its order "2" must still get its fill
        // of 4, which shows that updates from the shared market kept reaching it.
        store.Hold.SetResult();
        var second = await starting;
        await engine.IdleAsync();

        venue.Fill("2", 4m);
        await engine.IdleAsync();
        Assert.Equal(4m, second.Workers["m1"].Executors[EngineExecutorRole.Entry].Fill.SizeMatched);
    }

    [Fact]
    public async Task AnOrderTheVenueRefusesFailsTheTask()
    {
        // RejectNext makes the next placement fail with this error code. The executor, the task,
        // the notifier and the journal are each expected to reflect it.
        var venue = new TestVenue { RejectNext = "INSUFFICIENT_BALANCE" };
        await using var engine = new TestEngine(venue, new TestStore());

        var task = await engine.Host.StartAsync(Limit(), TestContext.Current.CancellationToken);
        await engine.IdleAsync();
        await TestEngine.UntilAsync(() => task.Status.IsFinished());

        var executor = task.Workers["m1"].Executors[EngineExecutorRole.Entry];
        Assert.Equal((EngineExecutorStatus.Failed, EngineExecutorReason.PlaceError), (executor.Status, executor.Reason));
        Assert.Equal(EngineOrderStatus.Rejected, Assert.Single(executor.Orders).Status);
        Assert.Equal(["INSUFFICIENT_BALANCE"], engine.Notifier.Rejected);
        Assert.Equal(EngineTaskStatus.Failed, task.Status);
        Assert.Contains(engine.Journal.Snapshot(), e => e.Kind == EngineJournalKind.Order && e.Error == "INSUFFICIENT_BALANCE");
    }

    [Fact]
    public async Task ATaskOnAMarketTheVenueDoesNotHaveFailsAtOnce()
    {
        await using var engine = new TestEngine(new TestVenue(), new TestStore());

        var setting = Limit();
        setting.MarketId = "m9";
        // m9 is not on the test venue, so StartAsync returns the task already failed with reason
        // Error, and it never shows in Host.Tasks.
        var task = await engine.Host.StartAsync(setting, TestContext.Current.CancellationToken);

        Assert.Equal((EngineTaskStatus.Failed, EngineTaskStopReason.Error), (task.Status, task.StopReason));
        Assert.Empty(engine.Host.Tasks);
    }
}
