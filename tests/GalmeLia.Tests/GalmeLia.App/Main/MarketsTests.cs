using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Windows.MainWindows.FavouritesViews;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;
using GalmeLia.App.Windows.MainWindows.MarketsViews;
using GalmeLia.App.Windows.MainWindows.MarketsViews.BetSxMarkets;
using GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;
using GalmeLia.App.Windows.MainWindows.MarketsViews.PolymarketMarkets;
using GalmeLia.App.Windows.TennisWindows;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Main;

/// <summary>The Markets and Favourites tabs of the main window, on the Polymarket and SX Bet stand-ins.</summary>
[Collection(nameof(MainCollection))]
public class MarketsTests
{
    /// <summary>A real double-click on the row that shows the item.</summary>
    internal static void DoubleClick(Window window, object item, RawInputModifiers keys = RawInputModifiers.None)
    {
        // Takes the first row whose DataContext is the item; no match throws rather than clicking
        // elsewhere.
        var row = window.Find<TreeViewItem>(i => i.DataContext == item);
        // Scrolled into view first so the translated point lands on the visible row and the
        // pointer events reach it.
        row.BringIntoView();
        // A point 20 px right and 8 px down of the row's corner, in window coordinates; the !
        // assumes the row sits in this window's visual tree.
        var at = row.TranslatePoint(new Point(20, 8), window)!.Value;
        // Two press-release pairs at the same spot in quick succession make the double-click; the
        // modifier keys go with every event.
        for (var i = 0; i < 2; i++)
        {
            window.MouseDown(at, MouseButton.Left, keys);
            window.MouseUp(at, MouseButton.Left, keys);
        }
    }

    /// <summary>Expands rows until a market row shows, and returns it.</summary>
    private static async Task<MarketNode> FirstMarket(IEnumerable<MarketNode> level)
    {
        // Walks a copied list, so changes the UI makes to the level during the awaits below do not
        // disturb the loop.
        foreach (var node in level.ToList())
        {
            if (node.IsMarket) return node;
            node.IsExpanded = true;
            // A child still named "…" has not loaded yet; the wait ends when none is left.
            await Ui.Until(() => node.Items.All(c => c.DisplayName != "…"));
            // A node that loads no children is passed over for its next sibling; otherwise the
            // search goes depth-first into it.
            if (node.Items.Count > 0) return await FirstMarket(node.Items);
        }
        throw new InvalidOperationException("no market in the tree");
    }

    [AvaloniaFact]
    public async Task Markets_are_browsed_searched_and_a_market_opens_on_double_click()
    {
        var main = await Ui.PolymarketMain();
        var view = main.Find<PolymarketMarketsView>();
        var vm = Assert.IsType<PolymarketMarketsViewModel>(view.DataContext);
        // Filters can only be picked once the first load has finished and the category filters
        // exist.
        await Ui.Until(() => !vm.IsLoading && vm.CategoryFilters is not null);
        var sports = vm.CategoryFilters.Items.First(c => c.Name == "Sports");
        sports.SetCommand.Execute(sports.Type);
        // More than one row is required, so the later search can show a strictly shorter list.
        await Ui.Until(() => !vm.IsLoading && vm.Markets.Count > 1);

        var market = await FirstMarket(vm.Markets);
        // The count before the click, so only windows opened by this double-click are looked at.
        var opened = Ui.Opened.Count;
        DoubleClick(main, market);
        await Ui.Until(() => Ui.Opened.Skip(opened).OfType<LadderWindow>().Any());

        // The search toggle is the button whose checked state matches ShowSearch and that has a
        // tooltip.
        view.Find<ToggleButton>(t => t.IsChecked == vm.ShowSearch && ToolTip.GetTip(t) is not null).IsChecked = true;
        var shown = vm.Markets.Count;
        // Searches by the event name's longest word, the first one on a tie: "North FC v South FC"
        // gives "North".
        var word = market.Market!.Event.Name!.Split(' ').OrderByDescending(w => w.Length).First();
        view.Find<TextBox>(t => t.Name == "SearchBox").Text = word;
        // The search has to narrow the list and leave only rows whose tooltip holds the word.
        await Ui.Until(() => !vm.IsLoading && vm.Markets.Count is > 0 && vm.Markets.Count < shown && vm.Markets.All(n => n.Tip.Contains(word)));
        view.Find<TextBox>(t => t.Name == "SearchBox").Text = string.Empty;
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    /// <summary>Every market row under the level, every row expanded.</summary>
    private static async Task<List<MarketNode>> AllMarkets(IEnumerable<MarketNode> level)
    {
        var markets = new List<MarketNode>();
        foreach (var node in level.ToList())
        {
            // Market rows are collected; every other row is expanded and searched, so markets at
            // any depth are found.
            if (node.IsMarket) { markets.Add(node); continue; }
            node.IsExpanded = true;
            await Ui.Until(() => node.Items.All(c => c.DisplayName != "…"));
            markets.AddRange(await AllMarkets(node.Items));
        }
        return markets;
    }

    [AvaloniaFact]
    public async Task Sports_lists_every_match_the_venue_holds()
    {
        var main = await Ui.PolymarketMain();
        var vm = Assert.IsType<PolymarketMarketsViewModel>(main.Find<PolymarketMarketsView>().DataContext);
        await Ui.Until(() => !vm.IsLoading && vm.CategoryFilters is not null);
        var sports = vm.CategoryFilters.Items.First(c => c.Name == "Sports");
        sports.SetCommand.Execute(sports.Type);
        await Ui.Until(() => !vm.IsLoading && vm.Markets.Count > 0);

        // Sports opens on its matches: the stand-in's seed holds four (stubs/StandIn/Polymarket/seed.json).
        var events = (await AllMarkets(vm.Markets)).Select(m => m.Market!.Event.Id).ToHashSet();
        // Passes when the collected event ids include all four seeded matches; extra events do not
        // fail it.
        Assert.Superset(new HashSet<string> { "e-epl-1", "e-epl-2", "e-atp-1", "e-wta-1" }, events);
        Ui.Leave();
    }

    [AvaloniaFact]
    public async Task A_market_added_to_favourites_is_listed_there_and_opens_from_there()
    {
        var main = await Ui.PolymarketMain();
        var vm = Assert.IsType<PolymarketMarketsViewModel>(main.Find<PolymarketMarketsView>().DataContext);
        await Ui.Until(() => !vm.IsLoading && vm.Markets.Count > 0);
        var market = await FirstMarket(vm.Markets);
        // Toggled only when not yet a favourite, so a favourite left by an earlier run is not
        // toggled off.
        if (!market.IsFavourite) market.ToggleFavouriteCommand.Execute(null);
        Assert.True(market.IsFavourite);

        Assert.IsType<MainViewModel>(main.Find<MainView>().DataContext).SectionIndex = (int)MainSection.Favourites;
        var favourites = Assert.IsType<FavouritesViewModel>(main.Find<FavouritesView>().DataContext);
        // Waits until the row has also resolved its market, not just listed its id.
        await Ui.Until(() => !favourites.IsLoading && favourites.Items.Any(f => f.MarketId == market.Market!.Id && f.Market is not null));
        var row = favourites.Items.First(f => f.MarketId == market.Market!.Id);

        var opened = Ui.Opened.Count;
        DoubleClick(main, row);
        await Ui.Until(() => Ui.Opened.Skip(opened).OfType<LadderWindow>().Any());
        // With Alt held the market opens in its own window, not the ladder.
        opened = Ui.Opened.Count;
        DoubleClick(main, row, RawInputModifiers.Alt);
        await Ui.Until(() => Ui.Opened.Skip(opened).OfType<TennisWindow>().Any());
        // The tennis window is closed here so it does not stay open into later tests.
        Ui.Opened.OfType<TennisWindow>().Last().Close();

        favourites.RemoveFavouriteCommand.Execute(row);
        // The removal counts once no row for the market is left.
        await Ui.Until(() => favourites.Items.All(f => f.MarketId != row.MarketId));
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    /// <summary>Picks the named choice from the drop-down the view shows for these filters.</summary>
    private static void Pick(Control view, FilterItems filters, string name)
    {
        // The filter must be offered in a visible drop-down before its command is run directly.
        Assert.True(view.Find<DropDownButton>(b => (b.Flyout as MenuFlyout)?.ItemsSource == filters.Items).IsEffectivelyVisible);
        var item = filters.Items.First(i => i.Name == name);
        item.SetCommand.Execute(item.Type);
    }

    private static async Task Shows(BetSxMarketsViewModel vm, params string[] events) =>
        await Ui.Until(() => !vm.IsLoading && vm.Markets.Select(n => n.DisplayName).SequenceEqual(events));

    [AvaloniaFact]
    public async Task SX_league_and_group_picked_in_the_markets_tab_narrow_the_tree_and_are_kept()
    {
        var card = ConnectTests.Card<BetSxView>("BetSxTab");
        var login = Assert.IsType<BetSxViewModel>(card.DataContext);
        card.Find<TextBox>(t => t.Name == "ApiKeyBox").Text = ConnectTests.SxApiKey;
        card.Find<TextBox>(t => t.Name == "PrivateKeyBox").Text = ConnectTests.SxPrivateKey;
        await Ui.Until(() => login.Verified && login.LoginCommand.CanExecute(null));
        await login.LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        var view = Ui.Main!.Find<MarketsView>();
        var vm = Assert.IsType<BetSxMarketsViewModel>(view.DataContext);
        await Ui.Until(() => !vm.IsLoading && vm.SportFilters is not null);

        Pick(view, vm.LiveFilters, vm.LiveFilters.Items[0].Name); // every start time, whatever an earlier run left
        await Ui.Until(() => !vm.IsLoading); // its reload ends before the sport's, so it can't overwrite the sport's rows
        Pick(view, vm.SportFilters, "Soccer");
        await Shows(vm, "North FC v South FC", "East FC v West FC", "Home FC v Away FC");
        Pick(view, vm.LeagueFilters, "Stand-in Cup");
        await Shows(vm, "North FC v South FC", "East FC v West FC");
        Pick(view, vm.GroupFilters, "First Half Lines");
        await Shows(vm, "North FC v South FC");

        // the next start: a new view model over the same settings
        var again = ActivatorUtilities.CreateInstance<BetSxMarketsViewModel>(AppHost.Services, view);
        // OnAttached loads the rows, so the narrowed list below can only come from the filters
        // kept across view models.
        await again.OnAttached();
        await Shows(again, "North FC v South FC");
        // The restored filter names prove the league and group picks persisted, not only the
        // resulting rows.
        Assert.Equal(("Stand-in Cup", "First Half Lines"), (again.LeagueFilters.Name, again.GroupFilters.Name));
        Ui.NoBindingErrors();
        Ui.Leave();
    }
}
