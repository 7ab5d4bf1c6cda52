/*
 * Drives a Polymarket market browser tree. The picks for category, sub, sort, page count, scope
 * and dates live in fields, are saved through the setting manager as they change, and are combined
 * into the PolyBrowse and StockMarketFilter that every node fetch sends. OnAttached hooks the
 * favourites store and, on its first call, runs Load: categories first, then a Reload, then
 * restoring the saved sub. Reload builds the root MarketNodes with BuildNode, and each non-market
 * node carries a lazy child loader that fetches child nodes or, for events, the market sections
 * that LoadSections groups. A shared counter in BeginLoad/EndLoad keeps IsLoading up while loads
 * overlap, and a reload id discards the answers of superseded reloads.
 */
namespace GalmeLia.App.Windows.MainWindows.MarketsViews.PolymarketMarkets;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Managers;
using Polymarket.Stock;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using Settings;
using Types.ObservableTypes;
using Filters;
using NLog;


/// <summary>
/// Polymarket browser tree view model.
/// </summary>
public partial class PolymarketMarketsViewModel : ObservableObject {

    //poly browse axes, shown as the shared dropdown rows
    private  static readonly (PolyScope Scope,string Label, string Icon)[] Scopes = [
        (PolyScope.Inplay,"Matches","CalendarClock"),
        (PolyScope.Outright,"Futures","Trophy"),
    ];
    /// <summary>
    /// Date windows matter only for in-play scope; Browse sends PolyDates.All for any other scope.
    /// </summary>
    private  static readonly (PolyDates Dates,string Label, string Icon)[] DateWindows = [
        (PolyDates.All,"All Dates","Infinity"),
        (PolyDates.Live,"Live","Radio"),
        (PolyDates.Today,"Today","CalendarDays"),
        (PolyDates.Tomorrow,"Tomorrow","CalendarPlus"),
        (PolyDates.Week,"After","CalendarRange"),
    ];
    /// <summary>
    /// Each entry's enum value, cast to int, becomes its FilterItem value, and PickSort casts it
    /// back, so the order here is only the display order.
    /// </summary>
    private  static readonly (PolySort Sort,string Label, string Icon)[] Sorts = [
        (PolySort.Volume24h,"24hr Volume","TrendingUp"),
        (PolySort.Volume,"Total Volume","ChartNoAxesCombined"),
        (PolySort.Liquidity,"Liquidity","Droplets"),
        (PolySort.Newest,"Newest","Sparkles"),
        (PolySort.EndingSoon,"Ending Soon","Hourglass"),
        (PolySort.Competitive,"Competitive","Swords"),
    ];
    private readonly IStockSession _session;
    private readonly ISettingManager _settingManager;
    private readonly IFavouriteStore _favourites;
    private readonly IMarketOpener _opener;
    private readonly IIconCache _icons;
    private readonly IMarketCatalog _catalog;
    private readonly ILogger _logger;
    /// <summary>
    /// May be null; every notification goes through a null check, so errors are then only logged.
    /// </summary>
    private readonly INotificationShow? _view;
    /// <summary>
    /// Empty until LoadCategories succeeds; PickCategory checks each index against it.
    /// </summary>
    private IReadOnlyList<PolyCategory> _categories = [];
    //current selections
    private PolyCategory? _category;
    /// <summary>
    /// Null means the whole category. BuildFilter then falls back to the category's type id, and
    /// Reload rebuilds the sub row only while this is null.
    /// </summary>
    private string? _sub;
    //sub ids and names for the second row
    private IReadOnlyList<(string Id, string Name)> _subs = [];
    //sort order and pages loaded
    private PolySort _sort;
    /// <summary>
    /// The runtime constructor replaces this with the saved value clamped to 1..5, which matches
    /// the five rows PageItems builds.
    /// </summary>
    private int _pages = 3;
    private PolyScope _scope = PolyScope.Inplay;
    private PolyDates _dates;
    //sub-filter index meaning "everything under the category"
    private const int AllSubs = -1;
    //applied once, when the tree first becomes usable
    private bool _loadedOnce;
    //up while any load is running
    [ObservableProperty] private bool _isLoading;
    //root market nodes shown in the tree
    [ObservableProperty] private ObservableCollection<MarketNode> _markets = [];
    //shared pick rows
    [ObservableProperty] private FilterItems _categoryFilters;
    /// <summary>
    /// Created once and refilled in place with Fill, unlike CategoryFilters, which is replaced.
    /// Bindings to this row therefore keep the same object.
    /// </summary>
    public FilterItems SubFilters { get; } = new(new ObservableCollection<FilterItem>(), 0);
    [ObservableProperty] private bool _hasSubs;
    [ObservableProperty] private string _searchText = string.Empty;
    [ObservableProperty] private bool _showSearch;
    /// <summary>
    /// The pending search pause; each keystroke cancels the previous one before starting its own.
    /// </summary>
    private CancellationTokenSource? _typing;
    [ObservableProperty] private bool _hasScopes;
    [ObservableProperty] private bool _hasDates = true;
    //the other shared pick rows: sort, load size, scope, dates
    public FilterItems SortFilters { get; }
    public FilterItems PageFilters { get; }
    public FilterItems ScopeFilters { get; }
    public FilterItems DateFilters { get; }
    //the date row only means something for matches
    public bool ShowDates => HasScopes && HasDates;
    //nothing to show once loading is done
    public bool IsEmpty => !IsLoading && Markets.Count == 0;
    /// <summary>
    /// Also true while the opener is opening a market. The null check covers the design
    /// constructor, which never sets _opener.
    /// </summary>
    public bool IsBusy => IsLoading || (_opener?.IsOpening ?? false);
    //whether the live date window is picked
    public bool LiveOn => _dates == PolyDates.Live;
    //remember a pick and write it to disk
    private void Remember(Action<AppSettings> change) {
        // Changes the live settings object and saves at once, so every pick is persisted as soon
        // as it is made.
        change(_settingManager.Settings);
        _settingManager.Save();
    }
    //how the stock should browse for the current picks
    private PolyBrowse Browse {
        get {
            // Categories that PolyScopes.AppliesTo rejects browse all scopes, and a date window is
            // sent only for in-play scope. For example, Futures with Today picked sends Dates =
            // All.
            var scope = PolyScopes.AppliesTo(_category!) ? _scope : PolyScope.All;
            return new PolyBrowse {
                Sort = _sort, Pages = _pages,
                Scope = scope,
                Dates = scope == PolyScope.Inplay ? _dates : PolyDates.All,
            };
        }
    }
    /// <summary>
    /// Each row pairs a setter that stores and saves its value with an action that reloads the
    /// tree.
    /// </summary>
    private ObservableCollection<FilterItem> SortItems()
        => new(Sorts.Select(s => new FilterItem(PickSort,
            () => Reload(), (int)s.Sort, s.Label, s.Icon)));
    /// <summary>
    /// Values 1 to 5 are page counts, labelled as count times 100; for example, value 3 shows
    /// "300".
    /// </summary>
    private ObservableCollection<FilterItem> PageItems()
        => new(Enumerable.Range(1, 5)
            .Select(p => new FilterItem(PickPages,
                () => Reload(), p, $"{p * 100}","Layers")));
    private ObservableCollection<FilterItem> ScopeItems() =>
        new(Scopes.Select(s => new FilterItem(PickScope,
            () => Reload(), (int)s.Scope, s.Label, s.Icon)));
    private ObservableCollection<FilterItem> DateItems() =>
        new(DateWindows.Select(d => new FilterItem(PickDates,
            () => Reload(), (int)d.Dates, d.Label, d.Icon)));
    private void PickSort(int value) {
        _sort = (PolySort)value;
        Remember(s => s.MarketSort = value);
    }
    private void PickPages(int pages) {
        _pages = pages;
        Remember(s => s.MarketPages = pages);
    }
    private void PickScope(int value) {
        _scope = (PolyScope)value;
        // Leaving in-play hides the date row through HasDates and ShowDates. _dates is kept for
        // when in-play is picked again.
        HasDates = _scope == PolyScope.Inplay;
        Remember(s => s.MarketScope = value);
    }
    private void PickDates(int value) {
        _dates = (PolyDates)value;
        // LiveOn is computed from _dates, so its change has to be raised by hand.
        OnPropertyChanged(nameof(LiveOn));
        Remember(s => s.MarketDates = value);
    }
    //the current stock session as a Polymarket stock
    private PolymarketStock? Stock => (PolymarketStock?)_session.Current;
    /// <summary>
    /// Design-time constructor: fills the rows and the tree with sample data and leaves every
    /// service field unset.
    /// </summary>
    public PolymarketMarketsViewModel() {
        SortFilters = new FilterItems(SortItems(), (int)PolySort.Volume);
        PageFilters = new FilterItems(PageItems(), 1);
        ScopeFilters = new FilterItems(ScopeItems(), (int)PolyScope.Inplay);
        DateFilters = new FilterItems(DateItems(), (int)PolyDates.Today);
        _categoryFilters = new FilterItems(DesignFilters(
            ("Sports", "Trophy"), ("Geopolitics", "Globe")), 0);
        SubFilters.Fill(DesignFilters(("Soccer", "Goal"),
            ("Basketball", "Dribbble")), 0);
        _hasSubs = true;
        _hasScopes = true;
        _showSearch = true;
        _markets = DesignNodes();
    }
    /// <summary>
    /// Sample rows have no-op callbacks and values equal to their index.
    /// </summary>
    private ObservableCollection<FilterItem> DesignFilters(
        params (string Label, string Icon)[] items) {
        var list = new ObservableCollection<FilterItem>();
        for (var i = 0; i < items.Length; i++) {
            list.Add(new FilterItem(_ => { }, () => { }, i,
                items[i].Label, items[i].Icon));
        }
        return list;
    }
    //sample tree for the designer
    private static ObservableCollection<MarketNode> DesignNodes() => [
        new() {
            Kind = NodeKind.Type,
            DisplayName = "UEFA Champions League",
            Country = "gb",
            ChildCount = 2,
            IsExpanded = true,
            Items = {
                new() {
                    Kind = NodeKind.Event,
                    DisplayName = "Arsenal vs Real Madrid",
                    ChildCount = 3,
                    Detail = "20:00",
                },
                new() {
                    Kind = NodeKind.Market,
                    DisplayName = "Bayern to win",
                    State = StockMarketState.Open,
                    Volume = 1_240_000,
                    Detail = "45'",
                    InPlay = true,
                },
            }
        },
        //a group holding a single market
        new() {
            Kind = NodeKind.Group,
            DisplayName = "Ungrouped",
            ChildCount = 1,
            Items = {
                new() {
                    Kind = NodeKind.Market,
                    DisplayName = "India strike on Pakistan by…?",
                    State = StockMarketState.Open,
                    Volume = 86_000,
                },
            }
        },
    ];
    /// <summary>
    /// Runtime constructor: stores the services and restores the saved picks, falling back to
    /// defaults for unknown values.
    /// </summary>
    public PolymarketMarketsViewModel(IStockSession session,
        ISettingManager settingManager,
        IFavouriteStore favourites, IMarketOpener opener, IMarketCatalog catalog, IIconCache icons, ILogger logger,
        INotificationShow? view = null) {
        _icons = icons;
        _catalog = catalog;
        _session = session;
        _settingManager = settingManager;
        _favourites = favourites;
        _opener = opener;
        //the busy flag lives in the opener, so forward its changes
        opener.OpeningChanged += (_, _) => OnPropertyChanged(
            nameof(IsBusy));
        _logger = logger;
        _view = view;
        var saved = _settingManager.Settings;
        // A saved 0 becomes 1, and a saved 9 becomes 5.
        _pages = Math.Clamp(saved.MarketPages, 1, 5);
        // A saved int that is not a defined PolySort keeps the field's default; the same holds for
        // scope and dates below.
        _sort = Enum.IsDefined(typeof(PolySort), saved.MarketSort)
            ? (PolySort)saved.MarketSort : _sort;
        _scope = Enum.IsDefined(typeof(PolyScope), saved.MarketScope)
            ? (PolyScope)saved.MarketScope : _scope;
        _dates = Enum.IsDefined(typeof(PolyDates), saved.MarketDates)
            ? (PolyDates)saved.MarketDates : _dates;
        // Backing fields are set directly, so no change handlers run during construction and
        // OnShowSearchChanged does not save settings again.
        _hasDates = _scope == PolyScope.Inplay;
        _showSearch = saved.MarketSearch;
        SortFilters = new FilterItems(SortItems(), (int)_sort);
        PageFilters = new FilterItems(PageItems(), _pages);
        ScopeFilters = new FilterItems(ScopeItems(), (int)_scope);
        DateFilters = new FilterItems(DateItems(), (int)_dates);
    }

    /// <summary>Hooks the favourites store and loads the tree the first time.</summary>
    public async Task OnAttached() {
        // Unsubscribing first keeps a single handler across repeated attaches.
        _favourites.Changed -= OnFavouritesChanged;
        _favourites.Changed += OnFavouritesChanged;
        // Syncs the stars with any favourite changes made while detached.
        OnFavouritesChanged(this, EventArgs.Empty);
        if (_loadedOnce)
            return;
        _loadedOnce = true;
        await Load();
    }
    private async Task Load() {
        // The order matters: categories must set _category before Reload, and RestoreSub looks the
        // saved sub up in the _subs that Reload's BuildSubFilters fills.
        await LoadCategories();
        await Reload();
        await RestoreSub();
    }
    private async Task LoadCategories() {
        // Without a stock, _category stays null, and Reload shows an empty tree unless a search is
        // typed.
        if (Stock is not { } stock)
            return;
        BeginLoad();
        try {
            _categories = await stock.GetCategoriesAsync();
        } catch (Exception ex) {
            ReportLoadError(ex);
            return;
        } finally {
            EndLoad();
        }
        // An empty category list leaves _category null and CategoryFilters unchanged.
        if (_categories.Count == 0)
            return;
        var saved = _settingManager.Settings.MarketCategory;
        // Falls back to the first category when the saved id is missing or no longer listed.
        var pick = 0;
        for (var i = 0; i < _categories.Count; i++) {
            if (_categories[i].Id == saved) { pick = i; break; }
        }
        _category = _categories[pick];
        HasScopes = PolyScopes.AppliesTo(_category);
        var items = new ObservableCollection<FilterItem>();
        for (var i = 0; i < _categories.Count; i++) {
            items.Add(new FilterItem(PickCategory,
                () => ReloadCategory(), i, _categories[i].Name,
                SportIcons.Resolve(_categories[i].Name)));
        }
        CategoryFilters = new FilterItems(items, pick);
    }
    /// <summary>
    /// Also clears the saved sub; ReloadCategory then clears _sub, so the following Reload rebuilds
    /// the sub row for the new category.
    /// </summary>
    private void PickCategory(int index) {
        if (index < 0 || index >= _categories.Count)
            return;
        _category = _categories[index];
        HasScopes = PolyScopes.AppliesTo(_category);
        Remember(s => {
            s.MarketCategory = _category.Id;
            s.MarketSub = null;
        });
    }
    //reloads for the category just picked
    private async Task ReloadCategory() {
        _sub = null;
        await Reload();
    }
    /// <summary>
    /// Only Type-level roots become subs. Row values are indices into _subs, and the All row uses
    /// AllSubs. With no types, the row holds only All.
    /// </summary>
    private void BuildSubFilters(IReadOnlyList<StockNode> roots) {
        _subs = [.. roots.Where(n => n.Level == StockNodeLevel.Type)
            .Select(n => (n.Id, n.Name))];
        if (_subs.Count == 0) {
            SubFilters.Fill([AllSub()], -1);
            HasSubs = true;
            return;
        }
        var items = new List<FilterItem> { AllSub() };
        for (var i = 0; i < _subs.Count; i++) {
            items.Add(new FilterItem(PickSub,
                () => Reload(), i, _subs[i].Name,
                SportIcons.Resolve(_subs[i].Name)));
        }
        SubFilters.Fill(items, -1);
        HasSubs = true;
    }
    //settles the category's remembered sub
    private async Task RestoreSub() {
        // Null when no sub was ever picked or a category pick reset it.
        var saved = _settingManager.Settings.MarketSub;
        if (saved is null)
            return;
        var pick = -1;
        for (var i = 0; i < _subs.Count; i++) {
            if (_subs[i].Id == saved) { pick = i; break; }
        }
        // A saved sub that is not among this category's types leaves the row on All; its id stays
        // in settings.
        if (pick < 0)
            return;
        // Moves the row to the saved sub, applies and saves it, then reloads with it as the
        // parent.
        SubFilters.Set(pick);
        PickSub(pick);
        await Reload();
    }
    private FilterItem AllSub()
        => new(PickSub, () => Reload(), AllSubs,
            "All", "LayoutGrid");
    private void PickSub(int index) {
        // AllSubs (-1) or a stale index gives null, meaning the whole category.
        _sub = index >= 0 && index < _subs.Count
            ? _subs[index].Id : null;
        Remember(s => s.MarketSub = _sub);
    }
    //waits out a typing pause, then reloads the searched subtree
    private async Task FilterWhenIdle(CancellationToken ct) {
        // A cancelled pause returns quietly, so only the last keystroke in a burst reaches Reload.
        try {
            await Task.Delay(TypingPause, ct);
        } catch (OperationCanceledException) {
            return;
        }
        await Reload();
    }
    private static readonly TimeSpan TypingPause = TimeSpan.FromMilliseconds(200);
    partial void OnIsLoadingChanged(bool value) {
        // IsEmpty and IsBusy both derive from IsLoading.
        OnPropertyChanged(nameof(IsEmpty));
        OnPropertyChanged(nameof(IsBusy));
    }
    partial void OnMarketsChanged(ObservableCollection<MarketNode> value)
        => OnPropertyChanged(nameof(IsEmpty));
    partial void OnSearchTextChanged(string value) {
        //each keystroke defers the reload behind a pause
        _typing?.Cancel();
        var pause = new CancellationTokenSource();
        _typing = pause;
        // The task is not awaited. A pause cancelled by the next keystroke just ends.
        FilterWhenIdle(pause.Token);
    }
    //hiding the search also clears it
    partial void OnShowSearchChanged(bool value) {
        Remember(s => s.MarketSearch = value);
        if (!value)
            SearchText = string.Empty;
    }
    partial void OnHasScopesChanged(bool value)
        => OnPropertyChanged(nameof(ShowDates));
    partial void OnHasDatesChanged(bool value)
        => OnPropertyChanged(nameof(ShowDates));
    //drops the cached browse and reloads
    [RelayCommand]
    private async Task Refresh() {
        // When the stock is null, Load and Reload both return without loading.
        Stock?.InvalidateBrowse();
        // Without a category (no stock before, or the category load failed or was empty), the
        // whole Load runs again, categories and sub restore included.
        if (_category is null) {
            await Load();
            return;
        }
        await Reload();
    }
    //searching works without a category
    private bool IsSearching => !string.IsNullOrWhiteSpace(SearchText);
    [RelayCommand]
    private async Task Reload() {
        if (Stock is null)
            return;
        // Incremented before the early return, so even an empty-tree result supersedes older
        // pending reloads.
        var reload = ++_reloadId;
        if (_category is null && !IsSearching) {
            Markets = [];
            return;
        }
        BeginLoad();
        //fresh nodes also orphan the old ones' child trees; empty out first
        //so a rebuild cannot reparent a grandchild under an object that may
        //also sit in the new root list
        Markets = [];
        // The sub row is rebuilt only when browsing a whole category without a search. It is cut
        // to just All during the load and refilled from the new roots.
        var rebuildSubs = _sub is null && !IsSearching;
        if (rebuildSubs) {
            SubFilters.Fill([AllSub()], AllSubs);
            HasSubs = true;
        }
        try {
            var roots = await LoadNodes(null);
            // A newer Reload started while this one waited, so its answer is stale.
            if (reload != _reloadId)
                return;
            if (rebuildSubs)
                BuildSubFilters(roots);
            var items = new ObservableCollection<MarketNode>();
            foreach (var node in roots) {
                items.Add(BuildNode(node));
            }
            Markets = items;
        } catch (Exception ex) {
            // LoadNodes reports its own errors and returns an empty list, so this catch handles
            // failures while building the sub row or the nodes.
            _logger.Error(ex, "Failed to load markets");
            _view?.Show(NotificationType.Error, "Failed to load markets",
                ex.Message);
        } finally {
            // Runs on the stale-answer return too, which keeps the load counter balanced.
            EndLoad();
        }
    }
    /// <summary>
    /// The opener's busy state reaches IsBusy through the event forwarded in the constructor.
    /// </summary>
    public Task OpenMarket(StockMarket market, bool ladder)
        => _opener.OpenAsync(market, ladder, _view);
    //nodes are the current page for this parent, already filtered
    private async Task<IReadOnlyList<StockNode>> LoadNodes(string? parentId) {
        // A null parentId lets BuildFilter pick the sub or the category as the parent.
        if (Stock is not { } stock)
            return [];
        BeginLoad();
        try {
            var result = await stock.GetNodesAsync(BuildFilter(parentId),
                Browse);
            // Only the nodes of the result are used.
            return result.Nodes;
        } catch (Exception ex) {
            ReportLoadError(ex);
            return [];
        } finally {
            EndLoad();
        }
    }
    //lifts the loading flag around the load; loads may overlap, so it
    //stays up until the last one lands
    private async Task<IReadOnlyList<MarketNode>> WithProgress(
        Func<Task<IReadOnlyList<MarketNode>>> load) {
        BeginLoad();
        try {
            return await load();
        } finally {
            EndLoad();
        }
    }
    /// <summary>
    /// Number of loads in flight, shared by the tree, category and expansion loads.
    /// </summary>
    private int _loads;
    /// <summary>
    /// Id of the newest Reload; an older one compares against it after its await.
    /// </summary>
    private int _reloadId;
    private void BeginLoad() {
        _loads++;
        IsLoading = true;
    }
    private void EndLoad() {
        // Clamped at zero, so an extra EndLoad cannot push the count negative.
        if (--_loads <= 0) {
            _loads = 0;
            IsLoading = false;
        }
    }
    //expansion loads a type's fixtures or a fixture's rows
    private MarketNode BuildNode(StockNode node) {
        // Only event nodes get a start time and a local HH:mm detail; for example, a 19:00 UTC
        // start at UTC+1 shows "20:00".
        var leaf = new MarketNode() {
            Kind = node.Level switch {
                StockNodeLevel.Type => NodeKind.Type,
                StockNodeLevel.Event => NodeKind.Event,
                _ => NodeKind.Market,
            },
            ScopeId = node.Id,
            DisplayName = node.Name,
            Detail = node.Level == StockNodeLevel.Event
                ? node.StartAt?.ToLocalTime().ToString("HH:mm") : null,
            StartAt = node.Level == StockNodeLevel.Event ? node.StartAt : null,
            //only type levels get imagery
            Icon = node.Level == StockNodeLevel.Type
                ? SportIcons.Resolve(node.Name) : null,
            IconPath = node.Level == StockNodeLevel.Type
                ? SportIcons.Picture(node.Name) : null,
            LogoUrl = node.LogoUrl,
            Country = node.Country,
            State = node.State,
            ChildCount = node.ChildCount,
            InPlay = node.InPlay,
            Market = node.Market,
            OnError = ReportLoadError,
        };
        // The catalog learns the node's market before the favourite and logo are bound.
        _catalog.Learn(node.Market);
        BindFavourite(leaf);
        BindLogo(leaf);
        // Market leaves get no child loader.
        if (node.Level == StockNodeLevel.Market)
            return leaf;
        // On expansion, events load their market sections, and other levels load child nodes,
        // built recursively through BuildNode. WithProgress keeps IsLoading up meanwhile.
        leaf.SetChildLoader(() => WithProgress(async () => node.Level == StockNodeLevel.Event
            ? await LoadSections(node.Id)
            : (await LoadNodes(node.Id)).Select(BuildNode).ToList()));
        return leaf;
    }
    //a section with several rows heads a group; a section with a single
    //row holds it directly
    private async Task<IReadOnlyList<MarketNode>> LoadSections(string nodeId) {
        if (Stock is not { } stock)
            return [];
        IReadOnlyList<StockMarketSection> sections;
        try {
            sections = await stock.GetSectionsAsync(nodeId);
            _catalog.Learn(sections.SelectMany(s => s.Rows).Select(r => r.Market));
        } catch (Exception ex) {
            ReportLoadError(ex);
            return [];
        }
        var nodes = new List<MarketNode>();
        var groups = new List<MarketNode>();
        foreach (var section in sections) {
            // A single-row section has no group node, and its row takes the section title when the
            // row's own title is empty. For example, section "Winner" with one untitled row shows
            // "Winner".
            var untitled = section.Rows.Count == 1;
            MarketNode? group = untitled ? null : new() {
                Kind = NodeKind.Group,
                DisplayName = section.Title,
            };
            foreach (var row in section.Rows) {
                var node = new MarketNode() {
                    Kind = NodeKind.Market,
                    DisplayName = untitled && row.Title.Length == 0
                        ? section.Title : row.Title,
                    State = row.Market.State,
                    InPlay = row.Market.InPlay,
                    Market = row.Market,
                    Volume = row.Volume,
                };
                BindFavourite(node);
                if (group is null)
                    nodes.Add(node);
                else
                    group.Items.Add(node);
            }
            if (group is not null)
                groups.Add(group);
        }
        // Direct rows come first, then the groups, each kept in section order.
        return [.. nodes, .. groups];
    }
    //unhooks the favourites store
    public void Detach() => _favourites.Changed -= OnFavouritesChanged;
    //the star lives on the model; clicking it talks to its own store
    private void BindFavourite(MarketNode node) {
        if (node.Market is not { } market)
            return;
        node.IsFavourite = _favourites.Contains(market.Id);
        // The toggle only talks to the store; the node's IsFavourite is refreshed by
        // OnFavouritesChanged when the store raises Changed.
        node.OnToggleFavourite = () => _favourites.Toggle(market.Id);
    }
    private void OnFavouritesChanged(object? sender, EventArgs e) {
        // Walk also reaches children loaded by expansion, so every loaded star is refreshed.
        foreach (var node in Walk(Markets)) {
            if (node.Market is { } market)
                node.IsFavourite = _favourites.Contains(market.Id);
        }
    }
    /// <summary>
    /// Depth-first and pre-order: each node is yielded before its children.
    /// </summary>
    private static IEnumerable<MarketNode> Walk(IEnumerable<MarketNode> nodes) {
        foreach (var node in nodes) {
            yield return node;
            foreach (var child in Walk(node.Items))
                yield return child;
        }
    }
    //shares the logo url with the catalog and loads the logo in the background
    private void BindLogo(MarketNode node) {
        var url = node.LogoUrl;
        // Nodes with a null or empty logo url get no logo.
        if (url is not { Length: > 0 })
            return;
        var id = node.Market?.Id;
        // Only nodes carrying a market with an id teach the catalog an icon.
        if (id is { Length: > 0 })
            _catalog.LearnIcon(id, url);
        // Fetched off the UI thread and assigned through the dispatcher, since Logo is a bound
        // property. A null result leaves the node without a logo.
        _ = Task.Run(async () => {
            if (await _icons.GetAsync(url) is { } logo)
                Dispatcher.UIThread.Post(() => node.Logo = logo);
        });
    }
    //load failures surface instead of leaving the tree blank
    private void ReportLoadError(Exception ex) {
        _logger.Error(ex, "Failed to load tree branch");
        _view?.Show(NotificationType.Error, "Failed to load", ex.Message);
    }
    /// <summary>
    /// The explicit parent wins, then the picked sub, then the category's type id built from "t"
    /// and its slug; with none of these, for example a search without a category, ParentId is null.
    /// Search text is sent trimmed.
    /// </summary>
    private StockMarketFilter BuildFilter(string? parentId) => new() {
        ParentId = parentId ?? _sub
            ?? (_category is { } c ? StockNodeId.Make("t", c.Slug) : null),
        Search = IsSearching ? SearchText.Trim() : null,
    };
}
