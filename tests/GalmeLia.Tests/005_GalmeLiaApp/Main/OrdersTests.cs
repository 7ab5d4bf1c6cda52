using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Windows.MainWindows.OrdersViews;
using GalmeLia.Stock.Orders;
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
}
