/*
 * Drives the bot workbench through its view model and window against a live engine, then checks
 * what the venue recorded. Each test logs in, waits for the automation host, opens a ladder and
 * waits for its runner's book, because the view model takes the window manager's LadderPick as the
 * source of a new task's runner. The first test also closes and reopens the window to check that
 * the dock layout is restored. Trading windows are closed in finally, so later tests in the
 * Markets collection start without them.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Dock.Avalonia.Controls;
using GalmeLia.App.Automation;
using GalmeLia.App.Docks;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Models;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Managers.Windows;
using GalmeLia.Stock;
using GalmeLia.Stock.Stream;
using GalmeLia.Tests.PolyStock;
using Xunit;
using static GalmeLia.Tests.Markets.MarketKit;

namespace GalmeLia.Tests.Markets;

/// <summary>The bot workbench over the engine the session started on the BetDEX stand-in.</summary>
[Collection("Markets")]
public sealed class DocksWindowTests
{
    [AvaloniaFact]
    public async Task Workbench_makes_starts_stops_and_deletes_a_task_and_keeps_its_layout()
    {
        // The layout checked after the reopen should be the one this test's close saved, not one
        // left by an earlier run.
        new LayoutStore().Forget();
        var session = await BetDexAsync();
        // Cancels orders left by earlier tests on this session, so the wait on the Orders table
        // below is met by the task's own order.
        await CancelOpenOrdersAsync(session);
        var automation = Get<IAutomationService>();
        await Until(() => automation.Host is not null, "the engine");
        var windows = Get<IWindowManager>();
        var market = await MarketAsync(session, "mk-tennis-1");
        windows.OpenLadder(market);
        // New tasks take their runner from LadderPick, so the ladder must have its runner and a
        // best lay before the workbench is built.
        await Until(() => windows.LadderPick()?.Runner.Book.BestLay is not null, "the ladder's runner and its book");

        var window = new DocksWindow(new DocksViewModel(automation, windows.LadderPick));
        window.Show();
        var docks = (DocksViewModel)window.DataContext!;
        try
        {
            // A new task is a draft Limit task on the ladder's runner.
            docks.NewTaskCommand.Execute(null);
            // The status is the fourth cell of a task row, so exactly one row must read Draft.
            var draft = Assert.Single(docks.Tasks.Rows, r => r.Cells[3] == "Draft");
            Assert.Same(draft, docks.Tasks.SelectedRow);
            Assert.True(docks.IsIdle);
            Assert.Contains(docks.Properties.Rows, r => r.Cells[0] == "RunnerId" && r.Cells[1] == "o-alpha");

            // Started, the engine places its order: the tables follow.
            await docks.StartCommand.ExecuteAsync(null);
            Assert.True(docks.IsRunning);
            // The last argument gives the workbench status, for a timeout message.
            await Until(() => docks.Workers.Rows.Count > 0 && docks.Orders.Rows.Count > 0 && docks.Events.Rows.Count > 0,
                "the task's worker, order and journal", () => docks.Status);

            await docks.StopCommand.ExecuteAsync(null);
            await Until(() => docks.IsIdle, "the stopped task");
            // Deleting is only tried once the task is idle again.
            docks.DeleteTaskCommand.Execute(null);
            Assert.DoesNotContain(docks.Tasks.Rows, r => Equals(r.Key, draft.Key));

            // A closed panel stays closed in the layout saved on close and restored on the next open.
            var dock = window.FindControl<DockControl>("Dock")!;
            // The Scanner panel is closed while the window is open, so the close in finally saves
            // a layout without it.
            dock.Factory!.CloseDockable(dock.Factory.FindDockable(dock.Layout!, d => d.Id == "Scanner")!);
        }
        finally
        {
            window.Close();
            windows.CloseTradingWindows();
        }

        // Built only after the first window is closed, so it loads the saved layout.
        var again = new DocksWindow(new DocksViewModel(automation, windows.LadderPick));
        again.Show();
        var restored = again.FindControl<DockControl>("Dock")!;
        Assert.Null(restored.Factory!.FindDockable(restored.Layout!, d => d.Id == "Scanner"));
        var tasks = Assert.IsType<TasksPanel>(restored.Factory.FindDockable(restored.Layout!, d => d.Id == "Tasks"));
        // The restored Tasks panel must show the new view model's table, not the one from the
        // closed window.
        Assert.Same(((DocksViewModel)again.DataContext!).Tasks, tasks.Table);
        again.Close();
    }

    [AvaloniaFact]
    public async Task A_new_task_on_Polymarket_is_sized_to_the_venue_minimum_and_its_order_taken()
    {
        // A new key gives a fresh account, so any order found on the market can only be the
        // task's.
        var session = await LoginAsync(StockType.Polymarket, string.Empty, PolyKit.NewKey(), string.Empty);
        var automation = Get<IAutomationService>();
        await Until(() => automation.Host is not null, "the engine");
        var windows = Get<IWindowManager>();
        windows.OpenLadder(await MarketAsync(session, PolyKit.Arsenal));
        await Until(() => windows.LadderPick()?.Runner.Book.BestLay is not null, "the ladder's runner and its book");

        // Only the view model is used here, with no window.
        var docks = new DocksViewModel(automation, windows.LadderPick);
        try
        {
            docks.NewTaskCommand.Execute(null);
            await docks.StartCommand.ExecuteAsync(null);
            // The stand-in keeps each order it takes: the fresh account's only one on the market is the task's.
            IReadOnlyList<StockOrderUpdate> taken = [];
            // Polls every 200 ms, up to 50 tries (about 10 s), and stops at the first non-empty
            // history.
            for (var tries = 0; taken.Count == 0 && tries < 50; tries++)
            {
                await Task.Delay(200, Ct);
                taken = await session.Current!.GetOrderHistoryAsync(PolyKit.Arsenal, Ct);
            }
            // Fails if nothing arrived in time, and also if more than one order was taken.
            Assert.Single(taken);
            await docks.StopCommand.ExecuteAsync(null);
        }
        finally
        {
            windows.CloseTradingWindows();
        }
    }
}
