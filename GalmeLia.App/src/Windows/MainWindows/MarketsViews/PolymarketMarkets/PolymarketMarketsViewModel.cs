using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Polymarket.Stock;
using Polymarket.Stock.Browse;
using GalmeLia.App.Favourites;
using GalmeLia.App.Icons;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Notifications;
using GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;
using GalmeLia.App.Services.Markets;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using NLog;
using System.ComponentModel;
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using Polymarket.Stock.Market;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Markets;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.PolymarketMarkets;

/// <summary>
/// View model for the Polymarket markets browser. Runs against
/// <see cref="IStockSession.Current"/> — the active stock — and stays empty while
/// anything else is showing.
/// </summary>
public partial class PolymarketMarketsViewModel : ObservableObject
{
    private readonly IStockSession _session;
    private readonly ISettingManager _settingManager;
    private readonly IFavouriteStore _favourites;
    private readonly IMarketOpener _opener;
    private readonly Icons.IIconCache _icons;
    private readonly IMarketCatalog _catalog;
    private readonly ILogger _logger;

    /// <summary>Optional. Absent when the app is not wired for in-page notices (tests).</summary>
    private readonly INotificationShow? _view;

    private Polymarket.Stock.Browse.PolyCategory? _category;
    private string? _sub;
    private Polymarket.Stock.Browse.PolySort _sort;
    private Polymarket.Stock.Browse.PolyDates _dates;

    /// <summary>Every category the authored taxonomy returned, in display order.</summary>
    private IReadOnlyList<Polymarket.Stock.Browse.PolyCategory> _categories = Array.Empty<Polymarket.Stock.Browse.PolyCategory>();

    /// <summary>The current sub-level entities, each paired with its display name.</summary>
    private IReadOnlyList<(string Id, string Name)> _subs = Array.Empty<(string Id, string Name)>();

    /// <summary>"All" — the sentinel that clears the sub-level filter.</summary>
    private const int AllSubs = -1;

    /// <summary>Did <see cref="OnAttached"/> load the taxonomy yet? One-shot per view model.</summary>
    private bool _loadedOnce;

    /// <summary>How many browse requests are awaiting results. Above zero means loading.</summary>
    private int _loads;

    /// <summary>Numbers each Reload, so only the latest one applies its answer.</summary>
    private int _reloadId;

    /// <summary>
    /// How many browse pages to fetch and stitch together — 100 entities a page.
    /// Starts from the saved <see cref="PolymarketMarketSetting.Pages"/>
    /// and is persisted whenever the filter changes it.
    /// </summary>
    private int _pages = PolyBrowse.DefaultPages;

    private PolyScope _scope = PolyScope.Matches;

    /// <summary>Whether a request is in flight.</summary>
    [ObservableProperty]
    private bool _isLoading;

    /// <summary>The top-level categories, populated from the authored taxonomy.</summary>
    [ObservableProperty]
    private FilterItems _categoryFilters;

    /// <summary>The sort filter.</summary>
    public FilterItems SortFilters { get; }

    /// <summary>The page-count filter.</summary>
    public FilterItems PageFilters { get; }

    /// <summary>The sub-level filter — conferences, series, clubs. "All" shows everything.</summary>
    public FilterItems SubFilters { get; } = new(new ObservableCollection<FilterItem>(), 0);

    /// <summary>Whether the sub-level filter is shown.</summary>
    [ObservableProperty]
    private bool _hasSubs;

    /// <summary>The scope filter — tournament fixtures or futures markets.</summary>
    public FilterItems ScopeFilters { get; }

    /// <summary>The date-window filter — all dates, live, or a day of the week.</summary>
    public FilterItems DateFilters { get; }

    /// <summary>Whether the filter bar can narrow by a name search.</summary>
    [ObservableProperty]
    private bool _showSearch;

    /// <summary>The search filter's text. The applied request waits for a pause while typing.</summary>
    [ObservableProperty]
    private string _searchText = string.Empty;

    /// <summary>
    /// The pending typed-filter reload, cancelled by the next key — so a burst of
    /// typing costs one request, not one per character.
    /// </summary>
    private CancellationTokenSource? _typing;

    /// <summary>
    /// The date window has no meaning for futures, so it is only asked for — and
    /// applied — while the scope is <see cref="PolyScope.Matches"/>.
    /// </summary>
    [ObservableProperty]
    private bool _hasDates = true;

    /// <summary>Whether the category shows the scope and date filters at all.</summary>
    [ObservableProperty]
    private bool _hasScopes;

    /// <summary>The markets tree.</summary>
    [ObservableProperty]
    private ObservableCollection<MarketNode> _markets = new();

    /// <summary>Whether the date filter is shown — the category has scopes and the scope has dates.</summary>
    public bool ShowDates => HasScopes && HasDates;

    /// <summary>Whether nothing is loading and nothing was found.</summary>
    public bool IsEmpty => !IsLoading && Markets.Count == 0;

    /// <summary>Whether a browse is loading or a market is being opened.</summary>
    public bool IsBusy => IsLoading || (_opener?.IsOpening ?? false);

    /// <summary>
    /// The design-time constructor leaves every service null. IsBusy's null check on _opener covers
    /// that case.
    /// </summary>
    public PolymarketMarketsViewModel()
    {
        SortFilters = new FilterItems(SortItems(), (int)Polymarket.Stock.Browse.PolySort.Volume);
        PageFilters = new FilterItems(PageItems(), 1);
        ScopeFilters = new FilterItems(ScopeItems(), (int)PolyScope.Matches);
        DateFilters = new FilterItems(DateItems(), (int)PolyDates.Today);

        // Design data only — never reached at runtime. Design time has no session,
        // no preferences and nothing to browse.
        _categoryFilters = new FilterItems(DesignFilters(("Sports", "Trophy"), ("Geopolitics", "Globe")), 0);
        SubFilters.Fill(DesignFilters(("Soccer", "Goal"), ("Basketball", "Dribbble")), 0);
        _hasSubs = true;
        _hasScopes = true;
        _showSearch = true;
        _markets = DesignNodes();
    }

    /// <summary>Lightweight filters for the design preview — no live handlers.</summary>
    private ObservableCollection<FilterItem> DesignFilters(params (string Title, string Icon)[] items)
    {
        var filters = new ObservableCollection<FilterItem>();
        for (var i = 0; i < items.Length; i++)
            filters.Add(new FilterItem(_ => { }, () => { }, i, items[i].Title, items[i].Icon));
        return filters;
    }

    /// <summary>A grouped list for the design preview — an event and a market under one type, one row inside a grouped market.</summary>
    private static ObservableCollection<MarketNode> DesignNodes()
    {
        var match = new MarketNode
        {
            Kind = NodeKind.Type,
            DisplayName = "UEFA Champions League",
            Country = "gb",
            ChildCount = 2,
            IsExpanded = true,
            Items =
            {
                new MarketNode
                {
                    Kind = NodeKind.Event,
                    DisplayName = "Arsenal vs Real Madrid",
                    ChildCount = 3,
                    Detail = "20:00",
                },
                new MarketNode
                {
                    Kind = NodeKind.Market,
                    DisplayName = "Bayern to win",
                    State = StockMarketState.Open,
                    Volume = 1_240_000m,
                    Detail = "45'",
                    InPlay = true,
                },
            },
        };

        var other = new MarketNode
        {
            Kind = NodeKind.Group,
            DisplayName = "Ungrouped",
            ChildCount = 1,
            Items =
            {
                new MarketNode
                {
                    Kind = NodeKind.Market,
                    DisplayName = "India strike on Pakistan by…?",
                    State = StockMarketState.Open,
                    Volume = 86_000m,
                },
            },
        };

        return new ObservableCollection<MarketNode> { match, other };
    }

    public PolymarketMarketsViewModel(IStockSession session, ISettingManager settingManager, IFavouriteStore favourites, IMarketOpener opener, IMarketCatalog catalog, IIconCache icons, ILogger logger, INotificationShow? view = null)
    {
        _icons = icons;
        _catalog = catalog;

        _session = session;
        _settingManager = settingManager;
        _favourites = favourites;
        _opener = opener;
        // IsBusy is derived, so the opener's changes must be raised by hand for the busy state to
        // follow.
        _opener.OpeningChanged += (_, _) => OnPropertyChanged(nameof(IsBusy));
        _logger = logger;
        _view = view;

        // Restore where the viewer left off.
        var saved = _settingManager.Settings;
        // Kept within the 1–5 range the page bar offers. A saved 0 becomes 1 and a saved 9 becomes
        // 5.
        _pages = Math.Clamp(saved.PolymarketMarkets.Pages, 1, PolyBrowse.MaxPages);
        // A saved number outside the enum keeps the field's initial value, so a stale preference
        // cannot select a value the bar does not list.
        _sort = Enum.IsDefined((Polymarket.Stock.Browse.PolySort)saved.PolymarketMarkets.Sort)
            ? (Polymarket.Stock.Browse.PolySort)saved.PolymarketMarkets.Sort
            : _sort;
        _scope = Enum.IsDefined((PolyScope)saved.PolymarketMarkets.Scope)
            ? (PolyScope)saved.PolymarketMarkets.Scope
            : _scope;
        _dates = Enum.IsDefined((PolyDates)saved.PolymarketMarkets.Dates)
            ? (PolyDates)saved.PolymarketMarkets.Dates
            : _dates;
        // Written to the backing fields rather than the properties, so construction runs none of
        // the change hooks. In particular OnShowSearchChanged does not save the setting straight
        // back.
        _hasDates = _scope == PolyScope.Matches;
        _showSearch = saved.PolymarketMarkets.Search;

        // The filters seed their own selection, so they are built once those values are
        // known — and emit no setting update on that programmatic build.
        SortFilters = new FilterItems(SortItems(), (int)_sort);
        PageFilters = new FilterItems(PageItems(), _pages);
        ScopeFilters = new FilterItems(ScopeItems(), (int)_scope);
        DateFilters = new FilterItems(DateItems(), (int)_dates);
    }

    /// <summary>Both scopes, in bar order, each with its label and icon.</summary>
    private static readonly (PolyScope Value, string Title, string Icon)[] Scopes =
    {
        (PolyScope.Matches, "Matches", "CalendarClock"),
        (PolyScope.Futures, "Futures", "Trophy"),
    };

    /// <summary>Families and sports have fixtures; other branches have authored futures only.</summary>
    private ObservableCollection<FilterItem> ScopeItems()
    {
        var items = new ObservableCollection<FilterItem>();
        foreach (var (value, title, icon) in Scopes)
            items.Add(new FilterItem(PickScope, () => _ = Reload(), (int)value, title, icon));
        return items;
    }

    /// <summary>The date windows Polymarket accepts, each with its label and icon.</summary>
    private static readonly (PolyDates Value, string Title, string Icon)[] DateWindows =
    {
        (PolyDates.All, "All Dates", "Infinity"),
        (PolyDates.Live, "Live", "Radio"),
        (PolyDates.Today, "Today", "CalendarDays"),
        (PolyDates.Tomorrow, "Tomorrow", "CalendarPlus"),
        (PolyDates.After, "After", "CalendarRange"),
    };

    /// <summary>Date windows are fixtures; futures have no match window.</summary>
    private ObservableCollection<FilterItem> DateItems()
    {
        var items = new ObservableCollection<FilterItem>();
        foreach (var (value, title, icon) in DateWindows)
            items.Add(new FilterItem(PickDates, () => _ = Reload(), (int)value, title, icon));
        return items;
    }

    /// <summary>Picks a scope. The date filter only applies to matches.</summary>
    private void PickScope(int value)
    {
        _scope = (PolyScope)value;
        // Setting HasDates raises ShowDates through its change hook.
        HasDates = _scope == PolyScope.Matches;
        Remember(s => s.Scope = value);
    }

    /// <summary>Picks a date window.</summary>
    private void PickDates(int value)
    {
        _dates = (PolyDates)value;
        // LiveOn is computed from _dates, so its change is raised by hand.
        OnPropertyChanged(nameof(LiveOn));
        Remember(s => s.Dates = value);
    }

    /// <summary>Whether the viewer is asking for live markets.</summary>
    public bool LiveOn => _dates == PolyDates.Live;

    /// <summary>Applies a change to the saved Polymarket preferences and writes it through.</summary>
    private void Remember(Action<PolymarketMarketSetting> change)
    {
        // Edits the shared settings object in place, then writes only the Polymarket section.
        change(_settingManager.Settings.PolymarketMarkets);
        _settingManager.Save(AppSettingType.PolymarketMarkets);
    }

    /// <summary>The current browse settings, folding the scope to <c>All</c> where it does not apply.</summary>
    private PolyBrowse? Browse
    {
        get
        {
            // Scope is sent only where the category takes it, and the date window only with
            // Matches. For example, a saved Futures scope with Live dates requests PolyDates.All,
            // while LiveOn still reads true.
            var scope = PolyScopes.AppliesTo(_category) ? _scope : PolyScope.All;
            return new PolyBrowse
            {
                Sort = _sort,
                Pages = _pages,
                Scope = scope,
                Dates = scope == PolyScope.Matches ? _dates : PolyDates.All,
            };
        }
    }

    /// <summary>Browse-page counts from 1 to 5, each labelled by the rows it fetches.</summary>
    private ObservableCollection<FilterItem> PageItems()
    {
        var items = new ObservableCollection<FilterItem>();

        for (var pages = 1; pages <= PolyBrowse.MaxPages; pages++)
        {
            items.Add(new FilterItem(PickPages, () => _ = Reload(), pages, $"{pages * 100}", "Layers"));
        }

        return items;
    }

    /// <summary>Persists and applies a new page count. Reload follows from <see cref="PageFilters"/>.</summary>
    private void PickPages(int pages)
    {
        // The value is the page count itself (1–5), not a bar index. Three pages fetch 300
        // entities.
        _pages = pages;
        Remember(s => s.Pages = pages);
    }

    /// <summary>Every sort order, in bar order, each with its label and icon.</summary>
    private static readonly (Polymarket.Stock.Browse.PolySort Value, string Title, string Icon)[] Sorts =
    {
        (Polymarket.Stock.Browse.PolySort.Volume24h, "24hr Volume", "TrendingUp"),
        (Polymarket.Stock.Browse.PolySort.Volume, "Total Volume", "ChartNoAxesCombined"),
        (Polymarket.Stock.Browse.PolySort.Liquidity, "Liquidity", "Droplets"),
        (Polymarket.Stock.Browse.PolySort.Newest, "Newest", "Sparkles"),
        (Polymarket.Stock.Browse.PolySort.EndingSoon, "Ending Soon", "Hourglass"),
        (Polymarket.Stock.Browse.PolySort.Competitive, "Competitive", "Swords"),
    };

    private ObservableCollection<FilterItem> SortItems()
    {
        var items = new ObservableCollection<FilterItem>();

        foreach (var (value, title, icon) in Sorts)
        {
            items.Add(new FilterItem(PickSort, () => _ = Reload(), (int)value, title, icon));
        }

        return items;
    }

    /// <summary>
    /// Persists and applies a new sort. <see cref="FilterItems"/> raises Reload
    /// itself once the bar has moved.
    /// </summary>
    private void PickSort(int value)
    {
        _sort = (PolySort)value;
        Remember(s => s.Sort = value);
    }

    /// <summary>
    /// The active stock cast to the Polymarket driver — <c>null</c> while any other
    /// stock is showing.
    /// </summary>
    private PolymarketStock? Stock => _session.Current as PolymarketStock;

    /// <summary>Fills the filter bar once the markets side mounts it.</summary>
    public async Task OnAttached()
    {
        // Removing before adding means repeated attaches never stack handlers. The immediate
        // redraw picks up favourites changed while detached.
        _favourites.Changed -= OnFavouritesChanged;
        _favourites.Changed += OnFavouritesChanged;
        OnFavouritesChanged(this, EventArgs.Empty);

        if (_loadedOnce)
            return;

        // Set before the await, so an attach that arrives during the first load does not start a
        // second one.
        _loadedOnce = true;

        await Load();
    }

    /// <summary>
    /// Loads the taxonomy, then the markets under it, then continues into the restored
    /// sub-level — so the viewer comes back to where they left off.
    /// </summary>
    private async Task Load()
    {
        // Order matters. The categories set _category, which the first Reload needs for its
        // filter. That Reload, running with no sub-level, fills _subs, which RestoreSub searches.
        await LoadCategories();
        await Reload();
        await RestoreSub();
    }

    /// <summary>
    /// Loads every category from the authored taxonomy and selects the saved one.
    /// </summary>
    private async Task LoadCategories()
    {
        var stock = Stock;

        // Not Polymarket — nothing to browse.
        if (stock is null) return;

        BeginLoad();

        try
        {
            _categories = await stock.GetCategoriesAsync();
        }
        catch (Exception ex)
        {
            ReportLoadError(ex);
            // EndLoad in the finally still runs before this return.
            return;
        }
        finally
        {
            EndLoad();
        }

        // An empty or failed taxonomy leaves _category null. Reload then shows a blank list unless
        // searching, and Refresh starts over from Load.
        if (_categories.Count == 0) return;

        // The saved category is matched by id, and the first category is used when it is missing.
        var saved = _settingManager.Settings.PolymarketMarkets.Category;
        var index = 0;

        for (var i = 0; i < _categories.Count; i++)
        {
            if (_categories[i].Id == saved)
            {
                index = i;
                break;
            }
        }

        _category = _categories[index];
        HasScopes = PolyScopes.AppliesTo(_category);

        var items = new ObservableCollection<FilterItem>();

        for (var i = 0; i < _categories.Count; i++)
        {
            items.Add(new FilterItem(
                PickCategory,
                () => _ = ReloadCategory(),
                i,
                _categories[i].Name,
                SportIcons.Resolve(_categories[i].Name)));
        }

        CategoryFilters = new FilterItems(items, index);
    }

    /// <summary>Picks a category. Reload follows automatically from <see cref="FilterItems"/>.</summary>
    private void PickCategory(int index)
    {
        // The filter value is the category's index into _categories, so anything outside it is
        // ignored.
        if (index < 0 || index >= _categories.Count) return;

        _category = _categories[index];
        HasScopes = PolyScopes.AppliesTo(_category);
        Remember(s =>
        {
            s.Category = _category.Id;
            // The pick handler clears only the saved Sub. ReloadCategory clears the in-memory _sub
            // before fetching, so the request falls back to the new category and rebuilds its bar.
            s.Sub = null;   //Take the crumb with it — its bar no longer exists
        });
    }

    /// <summary>Picking a different category starts that category's own tree.</summary>
    private async Task ReloadCategory()
    {
        _sub = null;

        await Reload();
    }

    /// <summary>
    /// Builds the second filter bar from whatever the current level returned — the
    /// event series, titles, clubs.
    /// </summary>
    private void BuildSubFilters(IReadOnlyList<GalmeLia.Stock.Discovery.StockNode> roots)
    {
        // Only Category-level roots become bar entries. Each entry's filter value is its index
        // into _subs, which PickSub and RestoreSub rely on.
        _subs = roots
            .Where(n => n.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Category)
            .Select(n => (n.Id, n.Name))
            .ToList();

        //Nothing under this category, or the level cannot be filtered further
        if (_subs.Count == 0)
        {
            // The bar stays visible with just "All" even when nothing can be narrowed, so HasSubs
            // is always true after a build.
            SubFilters.Fill(new[] { AllSub() }, AllSubs);
            HasSubs = true;

            return;
        }

        var items = new List<FilterItem> { AllSub() };

        for (var i = 0; i < _subs.Count; i++)
        {
            items.Add(new FilterItem(
                PickSub,
                () => _ = Reload(),
                i,
                _subs[i].Name,
                SportIcons.Resolve(_subs[i].Name)));
        }

        // Built once per level while the markets build — no reload of its own.
        SubFilters.Fill(items, AllSubs);
        HasSubs = true;
    }

    /// <summary>
    /// Continues a restored session into its saved sub-level, so the viewer reopening
    /// Polymarket sees the sub-tournament they left rather than the parent. Silent and
    /// read-only — it picks the saved node by its entity id and no-ops when that node is
    /// gone from the current set.
    /// </summary>
    private async Task RestoreSub()
    {
        var saved = _settingManager.Settings.PolymarketMarkets.Sub;
        if (saved is null) return;

        // Only restorable once the parent's bar has been built — otherwise there is
        // nothing to pick and the continuation is a no-op.
        for (var i = 0; i < _subs.Count; i++)
        {
            // Matched by entity id rather than by index, because the bar is rebuilt from each
            // answer and positions can shift. A saved id that is no longer present leaves the
            // category level showing.
            if (_subs[i].Id != saved) continue;

            // Moves the bar onto the entry, applies its id (PickSub saves the same value again),
            // then fetches that sub-level's tree here.
            SubFilters.Set(i);
            PickSub(i);
            await Reload();
            return;
        }
    }

    /// <summary>The bottom bar's first entry — the whole category.</summary>
    private FilterItem AllSub() => new(
        PickSub,
        () => _ = Reload(),
        AllSubs,
        "All",
        "LayoutGrid");

    /// <summary>Picks a sub-level. <see cref="AllSubs"/> puts the filter back.</summary>
    private void PickSub(int index)
    {
        // AllSubs (-1), or any index outside _subs, clears the sub-level.
        _sub = index >= 0 && index < _subs.Count ? _subs[index].Id : null;

        Remember(s => s.Sub = _sub);
    }

    /// <summary>Reloads once typing pauses — never on every character.</summary>
    private async Task FilterWhenIdle(CancellationToken ct)
    {
        // A cancelled wait returns without reloading, because a newer keystroke owns the next
        // request.
        try { await Task.Delay(TypingPause, ct); } catch (OperationCanceledException) { return; }

        await Reload();
    }

    /// <summary>The typing pause before the typed filters apply, so a keystroke is no request.</summary>
    private static readonly TimeSpan TypingPause = TimeSpan.FromMilliseconds(200);

    /// <summary>Whether search text narrows the next request.</summary>
    private bool IsSearching => !string.IsNullOrWhiteSpace(SearchText);

    partial void OnIsLoadingChanged(bool value)
    {
        OnPropertyChanged(nameof(IsEmpty));
        OnPropertyChanged(nameof(IsBusy));
    }

    partial void OnMarketsChanged(ObservableCollection<MarketNode> value) => OnPropertyChanged(nameof(IsEmpty));

    partial void OnSearchTextChanged(string value)
    {
        // Each keystroke cancels the previous wait. Typing "abc" within 200 ms of each key sends a
        // single request, 200 ms after the "c".
        _typing?.Cancel();
        var typing = new CancellationTokenSource();
        _typing = typing;
        _ = FilterWhenIdle(typing.Token);
    }

    partial void OnShowSearchChanged(bool value)
    {
        // Hiding the search clears any text, and that change schedules the debounced reload that
        // drops the narrowing. Text that is already empty triggers nothing.
        Remember(s => s.Search = value);

        if (!value)
            SearchText = string.Empty;
    }

    partial void OnHasScopesChanged(bool value) => OnPropertyChanged(nameof(ShowDates));

    partial void OnHasDatesChanged(bool value) => OnPropertyChanged(nameof(ShowDates));

    [RelayCommand]
    private async Task Refresh()
    {
        Stock?.InvalidateBrowse();

        // No category yet — the taxonomy never loaded, so start over.
        if (_category is null)
        {
            await Load();
            return;
        }

        await Reload();
    }

    [RelayCommand]
    private async Task Reload()
    {
        var stock = Stock;

        // Another stock is active — nothing to browse here.
        if (stock is null) return;

        var reload = ++_reloadId;

        // No category and no search — show a blank list rather than fetching everything.
        if (_category is null && !IsSearching)
        {
            Markets = new ObservableCollection<MarketNode>();
            return;
        }

        BeginLoad();
        // Emptying the list here also makes IsEmpty false only after IsLoading is already true, so
        // the empty notice does not flash.
        Markets = new ObservableCollection<MarketNode>();  // clear before new data arrives

        // Rebuilt from this level's answer whenever no sub-level is picked and nothing is searched.
        var rebuildSubs = _sub is null && !IsSearching;

        if (rebuildSubs)
        {
            // Cuts the bar back to "All" before fetching, so no stale entries from the previous
            // level can be picked while the new roots load.
            SubFilters.Fill(new[] { AllSub() }, AllSubs);
            HasSubs = true;
        }

        try
        {
            var roots = await LoadNodes(parentId: null);

            // A newer Reload started while this one waited, so its answer is stale.
            if (reload != _reloadId)
                return;

            if (rebuildSubs)
                BuildSubFilters(roots);

            var nodes = new ObservableCollection<MarketNode>();

            foreach (var node in roots)
                nodes.Add(BuildNode(node));

            Markets = nodes;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "[PMV][Reload] Failed to load markets");
            _view?.Show(NotificationType.Error, "Failed to load markets", ex.Message);
        }
        finally
        {
            EndLoad();
        }
    }

    /// <summary>
    /// Opens a market on top of the session. The ladder flag sets which window is shown:
    /// the ladder, or without it the tennis window with its scoreboard first.
    /// </summary>
    public Task OpenMarket(StockMarket market, bool ladder) =>
        ladder ? _opener.OpenAsync(market, ladder, _view) : OpenTennis(market);

    /// <summary>Opens a tennis event with its scoreboard tab first.</summary>
    public Task OpenTennis(StockMarket market) => _opener.OpenTennisAsync(market, _view);

    /// <summary>
    /// One level of the tree — the category root when <paramref name="parentId"/> is
    /// <c>null</c>, otherwise the children of that node. Passes the search text too,
    /// so it also narrows the groups shown.
    /// </summary>
    private async Task<IReadOnlyList<GalmeLia.Stock.Discovery.StockNode>> LoadNodes(string? parentId)
    {
        var stock = Stock;

        if (stock is null)
            return Array.Empty<GalmeLia.Stock.Discovery.StockNode>();

        BeginLoad();

        try
        {
            // The filter's parent is chosen in order: the expanded node, then the picked
            // sub-level, then the category's slug id. Search text is trimmed, and text that is
            // only whitespace counts as no search.
            var result = await stock.GetNodesAsync(BuildFilter(parentId), Browse);
            return result.Nodes;
        }
        catch (Exception ex)
        {
            ReportLoadError(ex);
            return Array.Empty<GalmeLia.Stock.Discovery.StockNode>();
        }
        finally
        {
            EndLoad();
        }
    }

    /// <summary>Wraps a load in the busy counter.</summary>
    private async Task<IReadOnlyList<MarketNode>> WithProgress(Func<Task<IReadOnlyList<MarketNode>>> load)
    {
        BeginLoad();

        try { return await load(); }
        finally { EndLoad(); }
    }

    private void BeginLoad()
    {
        _loads++;
        IsLoading = true;
    }

    private void EndLoad()
    {
        // The counter is nested: Reload counts itself and its LoadNodes call counts again, so
        // _loads goes 1, 2, 1, 0 and IsLoading drops only when the outer load ends. Clamping at
        // zero stops an unmatched end from leaving the count negative, which would keep later
        // loads from ever showing as busy.
        if (--_loads <= 0)
        {
            _loads = 0;
            IsLoading = false;
        }
    }

    /// <summary>
    /// Drops an "Event:" title's league, leaving the players — a row already names
    /// its event in the tree above it.
    /// "American Football: Washington vs Buffalo" becomes "Washington vs Buffalo".
    /// </summary>
    private static string Players(string name)
    {
        // "Politics: Who wins?" keeps its prefix, because the remainder has no " vs ". A title
        // that starts with ": " is also returned unchanged.
        var colon = name.IndexOf(": ", StringComparison.Ordinal);

        if (colon <= 0)
            return name;

        var rest = name[(colon + 2)..];

        return rest.Contains(" vs ", StringComparison.Ordinal) ? rest : name;
    }

    /// <summary>
    /// Drops the event's name, or its players, from the front of a title. A title that
    /// is nothing but the event's name becomes the players.
    /// </summary>
    private static string WithoutEvent(string title, string eventName)
    {
        var players = Players(eventName);

        // The full event name is tried before the players. With event "NBA: Lakers vs Celtics",
        // the title "Lakers vs Celtics Spread" becomes "Spread".
        foreach (var name in new[] { eventName, players })
        {
            // An empty name would match every title, so it is skipped. A null event name arrives
            // here as empty.
            if (name.Length == 0 || !title.StartsWith(name, StringComparison.Ordinal))
                continue;

            var rest = title[name.Length..].Trim();

            return rest.Length > 0 ? rest : players;
        }

        return title;
    }

    /// <summary>
    /// The title a line is listed under — its group title where it has one, else its
    /// name, else its id.
    /// </summary>
    private static string RowTitle(StockMarket market) =>
        (market as PolymarketMarket)?.GroupTitle is { Length: > 0 } group
            ? group
            : market.Name ?? market.Id;

    /// <summary>
    /// Builds one user-facing node. Type, Event, Group and Market are presentation
    /// rows; <see cref="StockMarket"/> remains the commandable unit.
    /// </summary>
    private MarketNode BuildNode(GalmeLia.Stock.Discovery.StockNode node)
    {
        // Rows that carry a volume show it instead of a child count, and a missing volume reads as
        // 0. StartAt is Unix milliseconds, shown as local 24-hour time.
        var vm = new MarketNode
        {
            Kind = node.Level switch
            {
                GalmeLia.Stock.Discovery.StockNodeLevel.Category => NodeKind.Type,
                GalmeLia.Stock.Discovery.StockNodeLevel.Event => NodeKind.Event,
                _ => NodeKind.Market,
            },
            ScopeId = node.Id,
            DisplayName = node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Event
                ? Players(node.Name) : node.Name,
            FullName = node.Name,
            Detail = node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Event && node.StartAt is { } start
                ? DateTimeOffset.FromUnixTimeMilliseconds(start).ToLocalTime().ToString("HH:mm")
                : null,
            StartAt = node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Event && node.StartAt is { } ms
                ? DateTimeOffset.FromUnixTimeMilliseconds(ms)
                : null,
            Icon = node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Category
                ? SportIcons.Resolve(node.Name) : null,
            IconPath = node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Category
                ? SportIcons.Picture(node.Name) : null,
            LogoUrl = node.LogoUrl,
            Country = node.Country,
            State = node.State,
            ChildCount = node.Volume.HasValue ? null : node.ChildCount,
            Volume = node.Volume ?? 0m,
            InPlay = node.InPlay,
            Market = node.Market,
            OnError = ReportLoadError,
        };

        BindFavourite(vm);
        BindLogo(vm);

        //Lines and futures have no children — no handler and no arrow
        if (node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Market)
            return vm;

        // Children load when the node is first expanded.
        vm.SetChildLoader(() => WithProgress(async () =>
        {
            //Match sections sit between an event and its lines
            if (node.Level == GalmeLia.Stock.Discovery.StockNodeLevel.Event)
                return await LoadSections(node.Id, node.Name);

            // Every other level is fetched with this node as parent, and each child is built here
            // in turn, so the tree nests to any depth. WithProgress keeps IsLoading true while an
            // expansion loads.
            return (await LoadNodes(node.Id)).Select(BuildNode).ToList();
        }));

        return vm;
    }

    /// <summary>
    /// Loads the lines of one event, organised by market type, in the order the
    /// market types rank them.
    /// </summary>
    private async Task<IReadOnlyList<MarketNode>> LoadSections(string nodeId, string? eventName)
    {
        var manager = _session.Markets;
        if (manager is null) return Array.Empty<MarketNode>();

        // The node id carries its entity ids, comma-separated.
        GalmeLia.Stock.Discovery.StockNodeId.TryParse(nodeId, out _, out var path);
        // If the parse yields no path, the raw node id is split instead. Spaces are trimmed and
        // empty parts dropped, so "a, ,b" gives the ids a and b.
        var entityIds = (path.Length > 0 ? path : nodeId).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        // Markets that are not PolymarketMarket all fall under the empty type key when grouped
        // below.
        var markets = new List<StockMarket>();

        try
        {
            // Each entity's event, then its markets.
            foreach (var id in entityIds)
            {
                var found = await manager.GetEventAsync(id);
                // An id with no event is skipped, and the remaining ids still load.
                if (found is null) continue;

                // Lines in the Unknown state are left out of every section.
                markets.AddRange((await manager.GetMarketsAsync(found)).Where(m => m.State != StockMarketState.Unknown));
            }
        }
        catch (Exception ex)
        {
            // One failing call discards every line gathered so far, so the event shows no sections
            // rather than a partial set.
            ReportLoadError(ex);
            return Array.Empty<MarketNode>();
        }

        // Type groups in rank order, then by title.
        var grouped = markets
            .GroupBy(m => (m as PolymarketMarket)?.MarketType ?? string.Empty, StringComparer.Ordinal)
            .OrderBy(g => Polymarket.Stock.Market.PolyMarketTypes.Rank(g.Key))
            .ThenBy(g => Polymarket.Stock.Market.PolyMarketTypes.Title(g.Key), StringComparer.OrdinalIgnoreCase);

        var flat = new List<MarketNode>();
        var types = new List<MarketNode>();

        foreach (var group in grouped)
        {
            var title = Polymarket.Stock.Market.PolyMarketTypes.Title(group.Key);

            // The group's lines in order; a lone line is listed without a group.
            var lines = Polymarket.Stock.Market.PolyLines.Sort(group.ToList(), RowTitle);
            // One line in a type needs no Group node. It goes straight under the event, and every
            // lone line is listed ahead of all groups.
            var single = lines.Count == 1;

            var bucket = single ? null : new MarketNode
            {
                Kind = NodeKind.Group,
                DisplayName = title,
                ChildCount = lines.Count,
            };

            foreach (var market in lines)
            {
                // With the group header gone, a lone line that has no group title of its own is
                // named by its market type instead of its bare market name.
                var name = single && (market as PolymarketMarket)?.GroupTitle is not { Length: > 0 } ? title : RowTitle(market);

                var row = new MarketNode
                {
                    Kind = NodeKind.Market,
                    DisplayName = WithoutEvent(name, eventName ?? string.Empty),
                    FullName = name,
                    State = market.State,
                    InPlay = market.InPlay,
                    Market = market,
                };

                BindFavourite(row);

                //A lone line sits directly under the event
                if (bucket is null)
                    flat.Add(row);
                else
                    bucket.Items.Add(row);
            }

            if (bucket is not null)
                types.Add(bucket);
        }

        return flat.Concat(types).ToArray();
    }

    /// <summary>Unhooks the favourites store.</summary>
    public void Detach() => _favourites.Changed -= OnFavouritesChanged;

    private void BindFavourite(MarketNode node)
    {
        var market = node.Market;
        if (market is null) return;

        // The star shows the saved state, and the click flips it straight away.
        node.IsFavourite = _favourites.Contains(market.Id);

        // Captures the id rather than the row, so the toggle acts on the store whatever row is
        // showing.
        node.OnToggleFavourite = () => _favourites.Toggle(market.Id);
    }

    /// <summary>
    /// Redraws every loaded row's star from the favourites store.
    /// </summary>
    private void OnFavouritesChanged(object? sender, EventArgs e)
    {
        // Only rows already loaded are walked. Children that have not been expanded get their star
        // from BindFavourite when they are built.
        foreach (var node in Walk(Markets))
        {
            var market = node.Market;
            if (market is not null)
                node.IsFavourite = _favourites.Contains(market.Id);
        }
    }

    /// <summary>Every loaded row, including the markets nested under the event rows.</summary>
    private static IEnumerable<MarketNode> Walk(IEnumerable<MarketNode> nodes)
    {
        foreach (var node in nodes)
        {
            yield return node;

            foreach (var child in Walk(node.Items))
                yield return child;
        }
    }

    /// <summary>Reports a failed tree load through the notice surface — never a modal.</summary>
    private void ReportLoadError(Exception ex)
    {
        _logger.Error(ex, "[PMV][ReportLoadError] Failed to load tree branch");
        _view?.Show(NotificationType.Error, "Failed to load", ex.Message);
    }

    /// <summary>
    /// Binds a node's team logo, fetched through the icon cache off the UI thread.
    /// </summary>
    private void BindLogo(MarketNode node)
    {
        var url = node.LogoUrl;
        if (string.IsNullOrEmpty(url))
            return;

        // Only rows that hold a market teach the catalog their logo. Category and event rows are
        // just drawn.
        var marketId = node.Market?.Id;
        if (!string.IsNullOrEmpty(marketId))
            _catalog.LearnIcon(marketId, url);

        // The fetch runs off the UI thread. Logo is bound by the view, so it is set back on the UI
        // thread, and only when an image came back.
        _ = Task.Run(async () =>
        {
            // Each node starts its own fetch, and only through the icon cache.
            var logo = await _icons.GetAsync(url);

            if (logo is not null)
                Dispatcher.UIThread.Post(() => node.Logo = logo);
        });
    }

    /// <summary>
    /// The browse filters with the current level applied: children of the supplied node,
    /// the picked sub-level, or the chosen category.
    /// </summary>
    private GalmeLia.Stock.Discovery.StockMarketFilter BuildFilter(string? parentId) => new()
    {
        ParentId = parentId
            ?? _sub
            ?? (_category is null ? null : GalmeLia.Stock.Discovery.StockNodeId.Make("t", _category.Slug)),
        Search = IsSearching ? SearchText.Trim() : null,
        Limit = 100,
    };
}
