using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.MainWindows.MarketsViews;
using GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets;
using GalmeLia.Stock;
using GalmeLia.Tests.Markets;
using Xunit;

namespace GalmeLia.Tests.Main;

/// <summary>
/// The Markets tab on the Betfair stand-in. The licence server refuses every request, so the program
/// itself never shows Betfair's main window; the test logs the session in to Betfair as the other
/// stand-in tests do and builds the Markets tab for it.
/// </summary>
[Collection(nameof(MainCollection))]
public class BetfairMarketsTests
{
    [AvaloniaFact]
    public async Task Betfair_markets_list_the_sports_narrow_to_a_competition_find_by_search_and_open_a_ladder()
    {
        Ui.Leave();
        await MarketKit.LoginAsync(StockType.Betfair, "carol", "carol-pass", "Global");
        // Twelve hours ahead holds every seeded start, whatever the hour; the sports are read with the saved period.
        MarketKit.Get<ISettingManager>().Settings.BetfairMarkets.Period = 4;
        var window = new Window { Width = 480, Height = 800, Content = new MarketsView() };
        window.Show();
        var view = window.Find<BetfairMarketsView>();
        var vm = Assert.IsType<BetfairMarketsViewModel>(view.DataContext);
        await Ui.Until(() => !vm.IsLoading && vm.SportFilters.Count > 0);
        Assert.Equal(["Horse Racing", "Soccer", "Tennis"], vm.SportFilters.Select(s => s.Name));

        // Then Soccer's competition.
        var soccer = vm.SportFilters.Single(s => s.Name == "Soccer");
        soccer.SetCommand.Execute(soccer.Type);
        await Ui.Until(() => !vm.IsLoading && vm.GroupFilters.Any(g => g.Name == "English Premier League"));
        var premier = vm.GroupFilters.Single(g => g.Name == "English Premier League");
        premier.SetCommand.Execute(premier.Type);
        // The game in play comes first, with its score.
        await Ui.Until(() => !vm.IsLoading && vm.RootNode.Nodes.Select(n => n.Name).SequenceEqual(["Liverpool v Everton", "Arsenal v Chelsea"]));
        Assert.Equal("1-0", vm.RootNode.Nodes[0].ScoreText);
        var arsenal = vm.RootNode.Nodes[1];
        arsenal.IsExpanded = true;
        await Ui.Until(() => !vm.IsLoading && arsenal.Nodes.All(n => n.IsMarket) && arsenal.Nodes.Count == 2);
        Assert.Equal(["Match Odds", "Over/Under 2.5 Goals"], arsenal.Nodes.Select(n => n.Name));
        // The tree draws the event row and the market titles.
        Assert.Contains("Arsenal v Chelsea", view.Texts());
        Assert.Contains("Over/Under 2.5 Goals", view.Texts());

        vm.IsSearch = true;
        view.Find<TextBox>(t => t.IsVisible).Text = "Under 2.5";
        await Ui.Until(() => !vm.IsLoading && vm.RootNode.Nodes.Count == 1 && vm.RootNode.Nodes[0].Nodes.Count == 1);
        var found = vm.RootNode.Nodes[0].Nodes[0];
        Assert.Equal(("Arsenal v Chelsea", "Over/Under 2.5 Goals"), (vm.RootNode.Nodes[0].Name, found.Name));

        var opened = Ui.Opened.Count;
        MarketsTests.DoubleClick(window, found);
        await Ui.Until(() => Ui.Opened.Skip(opened).OfType<LadderWindow>().Any());
        var ladderWindow = Ui.Opened.Skip(opened).OfType<LadderWindow>().First();
        try
        {
            var ladder = (EventLadderViewModel)ladderWindow.DataContext!;
            await Ui.Until(() => ladder.Selected?.Columns.Count == 2);
            var under = ladder.Selected!.Columns.Single(c => c.RunnerId == "1.100000002/47972");
            await Ui.Until(() => under.ByPrice.Values.Any(r => r.HasBack) && under.ByPrice.Values.Any(r => r.HasLay));
            Ui.NoBindingErrors();
        }
        finally
        {
            vm.IsSearch = false;
            ladderWindow.Close();
            window.Close();
        }
    }
}
