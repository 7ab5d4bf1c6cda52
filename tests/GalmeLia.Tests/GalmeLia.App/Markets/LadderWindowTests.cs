using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.VisualTree;
using GalmeLia.App.Views.OrderViews;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Views;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using AppHost = GalmeLia.App.App;
using Xunit;
using static GalmeLia.Tests.Markets.MarketKit;

namespace GalmeLia.Tests.Markets;

/// <summary>The ladder window on the BetDEX stand-in's "Alpha Player vs. Beta Player" match odds (mk-tennis-1).</summary>
[Collection("Markets")]
public sealed class LadderWindowTests
{
    [AvaloniaFact]
    public async Task Ladder_follows_the_stream_and_places_cancels_and_moves_orders()
    {
        Stakes(StockType.BetDex, 2m, 2m, 5m, 10m);
        var session = await BetDexAsync();
        await CancelOpenOrdersAsync(session);
        var market = await MarketAsync(session, "mk-tennis-1");
        var window = new LadderWindow(market);
        window.Show();
        var ladder = (EventLadderViewModel)window.DataContext!;
        await Until(() => ladder.Selected?.Columns.Count == 2, "the two runner columns");
        var alpha = ladder.Selected!.Columns.Single(c => c.RunnerId == "o-alpha");
        await Until(() => alpha.ByPrice[1.8m].LaySize > 0, "the book of Alpha");
        try
        {
            // A stake preset sets the column's stake.
            Assert.Equal([2m, 5m, 10m], alpha.StakePresets.Select(p => p.Value));
            alpha.PickStakeCommand.Execute(alpha.StakePresets[1]);
            Assert.Equal(5m, alpha.Stake);
            Assert.True(alpha.StakePresets[1].IsSelected);
            // The stake box's arrows step it.
            Click(window, await PointAsync(window, () => Spin(window, alpha.StakeUpCommand)));
            Assert.Equal(6m, alpha.Stake);
            Click(window, await PointAsync(window, () => Spin(window, alpha.StakeDownCommand)));
            Assert.Equal(5m, alpha.Stake);

            // Without one click a click on the Back cell by the spread stages a draft, sent from its card;
            // its bet is dragged a rung up.
            alpha.OneClick = false;
            Click(window, await PointAsync(window, () => Cell(window, alpha, 1.83m, "Back")));
            var draft = Assert.Single(alpha.Drafts);
            Assert.True(alpha.ByPrice[1.83m].HasDraft);
            // Every row, the draft's too, is the 20 px the ladder's scrolling centres in.
            window.UpdateLayout();
            Assert.All(window.GetVisualDescendants().OfType<TableViewRow>(), r => Assert.Equal(20, r.Bounds.Height));
            // Its card's price and size are typed and stepped: 1.82 a tick up, 4 a dollar up.
            var card = window.GetVisualDescendants().OfType<OrderView>().Single(v => v.DataContext == draft);
            var boxes = card.GetVisualDescendants().OfType<TextBox>().ToList();
            var spins = card.GetVisualDescendants().OfType<RepeatButton>().ToList();
            await TypeAsync(window, boxes[0], "1.82");
            Click(window, await PointAsync(window, () => spins[0]));
            await TypeAsync(window, boxes[1], "4");
            Click(window, await PointAsync(window, () => spins[2]));
            Assert.Equal((1.83m, 5m), (draft.Price, draft.Size));
            Click(window, await PointAsync(window, () => window.GetVisualDescendants().OfType<Button>().Single(b => b.Command == draft.SendCommand)));
            await Until(() => alpha.ByPrice[1.83m].OwnBack == 5m && alpha.Drafts.Count == 0, "the sent draft");
            var from = await PointAsync(window, () =>
            {
                Cell(window, alpha, 1.83m, "Back"); // the bet's row scrolled into view, as a user would before dragging it
                return window.GetVisualDescendants().OfType<Border>().Single(b => b.Classes.Contains("bet") && b.DataContext == alpha.ByPrice[1.83m]);
            }, new Point(8, 10));
            window.MouseDown(from, MouseButton.Left);
            window.MouseMove(from.WithY(from.Y - 20));
            window.MouseUp(from.WithY(from.Y - 20), MouseButton.Left);
            await Until(() => alpha.ByPrice[1.84m].OwnBack == 5m && alpha.ByPrice[1.83m].OwnBack == 0, "the dragged bet");

            // One click, stakes as stakes: a back at 50 and a lay at 1.5 rest unmatched, on the ladder and in the orders.
            alpha.OneClick = true;
            alpha.UseStakeCommand.Execute(null);
            var bookAt50 = alpha.ByPrice[50m].LaySize + alpha.ByPrice[50m].BackSize;
            alpha.BackAtCommand.Execute(alpha.ByPrice[50m]);
            alpha.LayAtCommand.Execute(alpha.ByPrice[1.5m]);
            await Until(() => alpha.ByPrice[50m].OwnBack == 5m && alpha.ByPrice[1.5m].OwnLay == 5m, "the two resting orders");
            var back = Assert.Single(alpha.Orders, o => o.Price == 50m);
            Assert.Equal(StockSide.Back, back.Side);
            // The stand-in's stream brings the resting back into the book.
            await Until(() => alpha.ByPrice[50m].LaySize + alpha.ByPrice[50m].BackSize > bookAt50, "the book at 50");

            // Cancel from the order list; drag the lay from 1.5 to 1.45.
            alpha.CancelOrderCommand.Execute(back);
            alpha.MoveBet(alpha.ByPrice[1.5m], alpha.ByPrice[1.45m]);
            await Until(() => alpha.ByPrice[50m].OwnBack == 0 && !alpha.Orders.Contains(back), "the cancel");
            await Until(() => alpha.ByPrice[1.45m].OwnLay == 5m && alpha.ByPrice[1.5m].OwnLay == 0, "the move");

            // The runner picker on Alpha's title puts Beta in Alpha's column.
            var beta = ladder.Selected.Columns.Single(c => c != alpha);
            var place = ladder.Selected.Columns.IndexOf(alpha);
            var title = window.GetVisualDescendants().OfType<RunnerTitleView>().Single(v => v.DataContext == alpha)
                .GetVisualDescendants().OfType<DropDownButton>().Single();
            Click(window, await PointAsync(window, () => title));
            MenuItem Item() => window.OpenedPopups.Single().Child!.GetVisualDescendants().OfType<MenuItem>().Single(m => m.DataContext == beta);
            Click(TopLevel.GetTopLevel(Item())!, await PointAsync(TopLevel.GetTopLevel(Item())!, Item));
            await Until(() => window.GetVisualDescendants().OfType<RunnerTitleView>().ElementAt(place).DataContext == beta, "the picked runner");
        }
        finally
        {
            foreach (var order in alpha.Orders.ToList())
                alpha.CancelOrderCommand.Execute(order);
            await Until(() => alpha.Orders.Count == 0, "the cancels");
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task Matched_back_is_greened_up_and_shown_in_trades_and_chart()
    {
        Stakes(StockType.BetDex, 5m, 5m);
        var session = await BetDexAsync();
        await CancelOpenOrdersAsync(session);
        var market = await MarketAsync(session, "mk-tennis-1");
        var window = new LadderWindow(market);
        window.Show();
        var ladder = (EventLadderViewModel)window.DataContext!;
        await Until(() => ladder.Selected?.Columns.Count == 2, "the two runner columns");
        var alpha = ladder.Selected!.Columns.Single(c => c.RunnerId == "o-alpha");
        await Until(() => alpha.ByPrice[1.8m].LaySize > 0 && alpha.ByPrice[1.84m].BackSize > 0, "the book of Alpha");
        try
        {
            // Alpha is laid at 1.8, so a one-click back at 1.8 matches at once.
            alpha.OneClick = true;
            var trades = alpha.Trades.Count;
            alpha.BackAtCommand.Execute(alpha.ByPrice[1.8m]);
            await Until(() => alpha.Trades.Count > trades && alpha.HasPosition, "the matched back");
            Assert.Equal(StockSide.Back, alpha.Trades[0].Side);

            // Green at 1.84: a lay that leaves the same profit whoever wins.
            await Until(() => alpha.ByPrice[1.84m].HasGreen, "the green at 1.84");
            Click(window, await PointAsync(window, () => Cell(window, alpha, 1.84m, "Green")));
            await Until(() => alpha.Trades.Count > trades + 1 && Math.Abs(alpha.ProfitIfWin - alpha.ProfitIfLose) < 0.1m,
                "the green-up", () => $"{alpha.ProfitIfWin} / {alpha.ProfitIfLose}");
            Assert.Equal(StockSide.Lay, alpha.Trades[0].Side);

            // The chart of the runner shows the two fills.
            ladder.ChartShown = true;
            await Until(() => ladder.Chart?.Chart?.Fills?.Count >= 2, "the chart's fills");
        }
        finally
        {
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task Order_the_venue_rejects_comes_back_as_a_draft()
    {
        Stakes(StockType.BetDex, 1_000_000m);
        var session = await BetDexAsync();
        var market = await MarketAsync(session, "mk-tennis-2");
        var window = new LadderWindow(market);
        window.Show();
        var ladder = (EventLadderViewModel)window.DataContext!;
        await Until(() => ladder.Selected?.Columns.Count == 2, "the two runner columns");
        var gamma = ladder.Selected!.Columns.Single(c => c.RunnerId == "o-gamma");
        try
        {
            // The wallet cannot cover the stake: the stand-in refuses with InsufficientFunds.
            gamma.OneClick = true;
            gamma.UseStakeCommand.Execute(null);
            gamma.LayAtCommand.Execute(gamma.ByPrice[1.5m]);
            await Until(() => gamma.Drafts.Count == 1, "the rejected order as a draft");
            Assert.Empty(gamma.Orders);
            Assert.Equal(1_000_000m, gamma.Drafts[0].Size);
        }
        finally
        {
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task Ladder_shows_the_score_the_venue_streams_for_its_game()
    {
        // The SX Bet stand-in's Charlie v Delta (L_T2) is in play, one set to love.
        var session = await LoginAsync(StockType.BetSx, "sx-standin-key", "0xac0974bec39a17e36ba4a6b4d238ff944bacb478cbed5efcae784d7bf4f2ff80", string.Empty);
        var market = await MarketAsync(session, "0x" + string.Concat(Enumerable.Repeat("b1", 32)));
        var window = new LadderWindow(market);
        window.Show();
        var ladder = (EventLadderViewModel)window.DataContext!;
        try
        {
            await Until(() => ladder.Selected?.ScoreText == "1 – 0", "the score", () => ladder.Selected?.ScoreText ?? "none");
            Assert.True(ladder.Selected!.IsInPlay);
        }
        finally
        {
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task A_ladder_whose_order_history_fails_still_lists_the_event_markets()
    {
        // The venue answers everything but the market's order history.
        var session = await BetDexAsync();
        var market = await MarketAsync(session, "mk-tennis-1");
        var stock = NoOrderHistory.Of(session.Current!);
        var held = Main.HeldSession.Of(session.Current!, new StockMarketManager(stock, NullLogger.Instance));
        var ladder = ActivatorUtilities.CreateInstance<LadderViewModel>(AppHost.Services, held, market);

        await ladder.OnAttached();
        Assert.Contains(ladder.EventMarkets, m => m.IsCurrent);
    }
}

/// <summary>A venue whose order history read fails; everything else goes to the given stock (it is a proxy).</summary>
public class NoOrderHistory : System.Reflection.DispatchProxy
{
    private IStock? _stock;

    public static IStock Of(IStock stock)
    {
        var proxy = Create<IStock, NoOrderHistory>();
        ((NoOrderHistory)(object)proxy)._stock = stock;
        return proxy;
    }

    protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args) =>
        method!.Name == nameof(IStock.GetOrderHistoryAsync)
            ? Task.FromException<IReadOnlyList<GalmeLia.Stock.Stream.StockOrderUpdate>>(new HttpRequestException("order history unavailable"))
            : method.Invoke(_stock, args);
}
