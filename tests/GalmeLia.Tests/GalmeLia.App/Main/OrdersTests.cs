using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Windows.MainWindows.OrdersViews;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairPositions;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Tests.Markets;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Main;

/// <summary>The Orders tab: positions, open orders and history of the Polymarket stand-in account; a BetDEX green-up.</summary>
[Collection(nameof(MainCollection))]
public class OrdersTests
{
    // "EPL: Will Arsenal win?" on the Polymarket stand-in.
    internal const string MarketId = "0xb1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1b1";

    [AvaloniaFact]
    public async Task Positions_open_orders_and_history_list_an_order_cancels_and_a_position_greens_up()
    {
        var main = await Ui.PolymarketMain();
        var session = AppHost.Services.GetRequiredService<IStockSession>();
        var smart = AppHost.Services.GetRequiredService<SmartManager>();

        // A filled order makes a position; an order far from the price rests.
        var market = (await session.Markets!.GetMarketAsync(MarketId))!;
        var runner = market.Runners.First();
        session.Markets.PriceUpdate((await session.Current!.GetBookAsync(MarketId))!);
        await smart.PlaceAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = runner.Book.BestLay!.Value, Size = 10 });
        var resting = await smart.PlaceAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 50m, Size = 10 });
        var restingId = resting.Order!.OrderId;

        Assert.IsType<MainViewModel>(main.Find<MainView>().DataContext).SectionIndex = (int)MainSection.Orders;
        var orders = main.Find<OrdersView>();
        orders.Find<Button>(b => b.Command is null && ToolTip.GetTip(b) is not null).RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Button.ClickEvent));
        var positions = Assert.IsType<PositionsViewModel>(orders.Find<PositionsView>().DataContext);
        await Ui.Until(() => positions.Events.SelectMany(e => e.Rows).Any(r => r.RunnerId == runner.Id && r.CanGreenUp));
        var held = positions.Events.SelectMany(e => e.Rows).First(r => r.RunnerId == runner.Id);
        await positions.GreenUpCommand.ExecuteAsync(held);
        await Ui.Until(() => Math.Abs(runner.IfWin - runner.IfLose) < 0.1m);

        orders.Find<RadioButton>(r => (string?)r.Tag == "1").IsChecked = true;
        var open = Assert.IsType<OpenOrdersViewModel>(orders.Find<OpenOrdersView>().DataContext);
        await Ui.Until(() => open.Items.Any(o => o.OrderId == restingId));
        var cancel = orders.Find<OpenOrdersView>().Find<Button>(b => b.CommandParameter is OpenOrderRowViewModel { OrderId: var id } && id == restingId);
        await ((CommunityToolkit.Mvvm.Input.IAsyncRelayCommand)cancel.Command!).ExecuteAsync(cancel.CommandParameter);
        await Ui.Until(() => open.Items.All(o => o.OrderId != restingId));

        // The history shows the runner bought and then laid off by the green-up.
        orders.Find<RadioButton>(r => (string?)r.Tag == "2").IsChecked = true;
        var history = Assert.IsType<HistoryViewModel>(orders.Find<HistoryView>().DataContext);
        history.ReloadCommand.Execute(null);
        await Ui.Until(() => history.Events.SelectMany(e => e.Runners).Any(r => r.RunnerId == runner.Id && r.HasBack && r.HasLay));
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    [AvaloniaFact]
    public async Task BetDex_position_greens_up_at_the_best_opposing_price()
    {
        var card = ConnectTests.Card<BetDexView>("BetDexTab");
        card.Find<TextBox>(t => t.Name == "AppIdBox").Text = "standin-app";
        card.Find<TextBox>(t => t.Name == "WalletIdBox").Text = "w-standin";
        card.Find<TextBox>(t => t.Name == "ApiKeyBox").Text = "standin-api-key";
        await ((BetDexViewModel)card.DataContext!).LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        var session = AppHost.Services.GetRequiredService<IStockSession>();

        // Beta Player of the stand-in's mk-tennis-1, laid at 2.2 and backed at 2.26: a back at 2.2, levelled from the Positions page.
        var market = (await session.Markets!.GetMarketAsync("mk-tennis-1"))!;
        var runner = market.Runner("o-beta")!;
        // Subscribed as the market window does, so the stream brings the book and the account's fills.
        await session.Current!.SubscribeMarketsAsync([market.Id]);
        await Ui.Until(() => runner.Book.BestBack is not null);
        await AppHost.Services.GetRequiredService<SmartManager>().PlaceAsync(runner,
            new StockOrderRequest { Side = StockSide.Back, Price = 2.2m, Size = 10 });
        Assert.IsType<MainViewModel>(Ui.Main!.Find<MainView>().DataContext).SectionIndex = (int)MainSection.Orders;
        var positions = Assert.IsType<PositionsViewModel>(Ui.Main.Find<PositionsView>().DataContext);
        await AppHost.Services.GetRequiredService<IPortfolioService>().RefreshAllAsync();
        await Ui.Until(() => positions.Events.SelectMany(e => e.Rows).Any(r => r.RunnerId == runner.Id && r.CanGreenUp)
                             && runner.IfWin - runner.IfLose > 1m);
        await positions.GreenUpCommand.ExecuteAsync(positions.Events.SelectMany(e => e.Rows).First(r => r.RunnerId == runner.Id));
        await Ui.Until(() => Math.Abs(runner.IfWin - runner.IfLose) < 0.1m);
        Ui.Leave();
    }

    /// <summary>
    /// The Positions page's rows, its view model made as its view makes it (services given override the program's),
    /// read right after a fill: the account's trades are not read yet.
    /// </summary>
    static async Task<List<PositionRowViewModel>> Rows(params object[] services)
    {
        var positions = ActivatorUtilities.CreateInstance<PositionsViewModel>(AppHost.Services, services);
        await positions.OnAttached();
        await positions.ReloadCommand.ExecuteAsync(null);
        positions.OnDetached();
        return positions.Events.SelectMany(e => e.Rows).ToList();
    }

    [AvaloniaFact]
    public async Task An_sx_position_shows_its_stake_at_its_odds_right_after_the_fill()
    {
        // Over 2.5 in the SX Bet stand-in's Home FC v Away FC total (d1), backed off the maker on Under.
        var session = await MarketKit.LoginAsync(StockType.BetSx, ConnectTests.SxApiKey, ConnectTests.SxPrivateKey, string.Empty);
        var market = await MarketKit.MarketAsync(session, "0x" + string.Concat(Enumerable.Repeat("d1", 32)));
        var over = market.Runners.First();
        session.Markets.PriceUpdate((await session.Current!.GetBookAsync(market.Id))!);
        var price = over.Book.BestLay!.Value;
        await MarketKit.Get<SmartManager>().PlaceAsync(over, new StockOrderRequest { Side = StockSide.Back, Price = price, Size = 5 });

        // If it wins it pays the stake times the odds less one; if it loses, the stake.
        var row = (await Rows()).Single(r => r.RunnerId == over.Id);
        Assert.True(row.Win > 0);
        Assert.Equal(Math.Round(-row.Lose * (price - 1m), 2), Math.Round(row.Win, 2));
    }

    [AvaloniaFact]
    public async Task A_betdex_position_shows_each_outcome_right_after_the_fill()
    {
        // Team One in the BetDEX stand-in's mk-cs-1, where 5000 waits to be backed at 1.9.
        var session = await MarketKit.BetDexAsync();
        var market = await MarketKit.MarketAsync(session, "mk-cs-1");
        await MarketKit.Get<SmartManager>().PlaceAsync(market.Runner("o-one")!, new StockOrderRequest { Side = StockSide.Back, Price = 1.9m, Size = 10 });

        // It wins what its own outcome holds and loses what the other holds.
        var row = Assert.IsType<BetDexPositionRowViewModel>((await Rows()).Single(r => r.RunnerId == "o-one"));
        Assert.Equal(2, row.Exposures.Count);
        Assert.Equal(row.Exposures.Single(e => e.Title == "Team One").Amount, row.Win);
        Assert.Equal(row.Exposures.Single(e => e.Title == "Team Two").Amount, row.Lose);
        Assert.True(row.Win > 0 && row.CanGreenUp);
    }

    [AvaloniaFact]
    public async Task A_betfair_position_shows_one_figure_per_selection()
    {
        // dave backs Under 2.5 in Arsenal v Chelsea on the Betfair stand-in; without a licence Betfair reaches no
        // main window, so its positions are read behind it, as the venue's own tests read them.
        using var stock = (global::Betfair.Stock.BetfairStock)new GalmeLia.Api.StockFactory().GetStock(StockType.Betfair, "dave", "dave-pass", "Global", useSandbox: false);
        Assert.True(await stock.LoginAsync());
        var under = (await stock.GetMarketAsync("1.100000002"))!.Runners.Single(r => r.Id == "1.100000002/47972");
        await stock.PlaceOrderAsync(under, new StockOrderRequest { Side = StockSide.Back, Price = 2.2m, Size = 4m });
        var session = HeldSession.Of(stock);

        var rows = await Rows(new PortfolioService(session, MarketKit.Get<ISettingManager>(), NLog.LogManager.GetLogger("Test")), session);
        var row = Assert.IsType<BetfairPositionRowViewModel>(Assert.Single(rows, r => r.MarketId == "1.100000002"));
        Assert.True(row.Exposures.Single(e => e.Title == "Under 2.5 Goals").Amount > 0);
        Assert.True(row.Exposures.Single(e => e.Title == "Over 2.5 Goals").Amount < 0);
    }
}

/// <summary>A stock session whose current venue is the given stock, with the given markets, and nothing else (it is a proxy: the interface has more).</summary>
public class HeldSession : System.Reflection.DispatchProxy
{
    private IStock? _stock;
    private StockMarketManager? _markets;

    public static IStockSession Of(IStock stock, StockMarketManager? markets = null)
    {
        var session = Create<IStockSession, HeldSession>();
        ((HeldSession)(object)session)._stock = stock;
        ((HeldSession)(object)session)._markets = markets;
        return session;
    }

    protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args) =>
        method!.Name switch { "get_Current" => _stock, "get_Markets" => _markets, _ => null };
}
