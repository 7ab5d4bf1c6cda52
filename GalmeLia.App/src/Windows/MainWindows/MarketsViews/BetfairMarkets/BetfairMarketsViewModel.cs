using System.Collections.ObjectModel;
using Avalonia.Controls.Notifications;
using Betfair.Stock;
using Betfair.Stock.Discovery;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Icons;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Markets;
using GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets;

/// <summary>
/// The Betfair markets browser: sport and group (competition, or country for racing) filters over
/// the tree of the sport's events and their markets, narrowed by in-play, turn in play, close
/// period and minimum volume, or a search. The filter choices are kept in
/// <see cref="BetfairMarketSetting"/>.
/// </summary>
public partial class BetfairMarketsViewModel : ObservableObject
{
    #region Fields

    private const string DefaultSport = BetfairSportIds.Soccer;
    /// <summary>
    /// The group filter's value for "all"; PickGroup turns it into no group.
    /// </summary>
    private const int AllGroups = -1;
    /// <summary>
    /// Either, Yes and No are the saved values of the in-play and turn filters. Choice maps them to
    /// null, true and false.
    /// </summary>
    private const int Either = 0;
    private const int Yes = 1;
    private const int No = 2;
    /// <summary>
    /// The close-period values are saved as they are, so changing a number makes a saved choice
    /// pick another period.
    /// </summary>
    private const int Today = 0;
    private const int Hours2 = 1;
    private const int Hours4 = 2;
    private const int Hours8 = 3;
    private const int Hours12 = 4;
    private const int Tomorrow = 5;
    private const int Yesterday = 6;
    private const int SearchMinimum = 3;
    private const int SearchLimit = 200;
    /// <summary>
    /// Indexed by the saved Volume setting; index 0 is no minimum.
    /// </summary>
    private static readonly decimal[] MinVolumes = [0m, 1_000m, 10_000m, 100_000m];
    private static readonly TimeSpan TypingPause = TimeSpan.FromMilliseconds(300);

    private readonly IStockSession _session;
    private readonly ISettingManager _settingManager;
    private readonly IMarketOpener _opener;
    private readonly ILogger _logger;
    private readonly INotificationShow? _view;
    private IReadOnlyList<BetfairSport> _sports = [];
    private IReadOnlyList<BetfairGroup> _groups = [];
    private BetfairSport? _sport;
    private BetfairGroup? _group;
    /// <summary>
    /// Set before the first load awaits, so a second attach during it doesn't start another.
    /// </summary>
    private bool _loadedOnce;
    /// <summary>
    /// Count of loads in flight, kept by BeginLoad and EndLoad.
    /// </summary>
    private int _loads;
    private int _reloadVersion;
    private CancellationTokenSource? _typing;

    #endregion

    #region Properties

    [ObservableProperty]
    private bool _isLoading;

    /// <summary>The chosen sport; its nodes are the tree's rows.</summary>
    [ObservableProperty]
    private BetfairNode _rootNode = Root(null);

    [ObservableProperty]
    private bool _isSearch;

    [ObservableProperty]
    private string _searchText = string.Empty;

    [ObservableProperty]
    private bool _isGroupFilterEnabled;

    // Each filter's items fill its menu, and the filter names the chosen item (Name, Icon).
    public FilterItems SelectedSport { get; } = new FilterItems(new ObservableCollection<FilterItem>(), 0);
    public FilterItems SelectedGroup { get; } = new FilterItems(new ObservableCollection<FilterItem>(), AllGroups);
    public FilterItems SelectedInPlay { get; }
    public FilterItems SelectedTurn { get; }
    public FilterItems SelectedClosePeriod { get; }
    public FilterItems SelectedMinVolume { get; }

    public ObservableCollection<FilterItem> SportFilters => SelectedSport.Items;
    public ObservableCollection<FilterItem> GroupFilters => SelectedGroup.Items;
    public ObservableCollection<FilterItem> InPlayFilters => SelectedInPlay.Items;
    public ObservableCollection<FilterItem> FilterTurns => SelectedTurn.Items;
    public ObservableCollection<FilterItem> FilterClosePeriods => SelectedClosePeriod.Items;
    public ObservableCollection<FilterItem> MinVolumeFilters => SelectedMinVolume.Items;

    public bool IsEmpty => !IsLoading && RootNode.Nodes.Count == 0;
    public bool IsBusy => IsLoading || _opener.IsOpening;

    private BetfairStock? Stock => _session.Current as BetfairStock;

    #endregion

    #region Initialization

    public BetfairMarketsViewModel(IStockSession session, ISettingManager settingManager, IMarketOpener opener, ILogger logger, INotificationShow? view = null)
    {
        _session = session;
        _settingManager = settingManager;
        _opener = opener;
        _logger = logger;
        _view = view;
        // Opening a market counts as busy too.
        opener.OpeningChanged += (_, _) => OnPropertyChanged(nameof(IsBusy));
        var saved = settingManager.Settings.BetfairMarkets;
        // Set through the field, so OnIsSearchChanged doesn't run while building: nothing is saved
        // and the search text isn't cleared.
        _isSearch = saved.Search;
        SelectedInPlay = new FilterItems(new ObservableCollection<FilterItem>
        {
            Item(v => Remember(s => s.InPlay = v), Either, L.Markets_InPlay_All, "List", L.Markets_InPlay_AllShort),
            Item(v => Remember(s => s.InPlay = v), Yes, L.Markets_InPlay_Yes, "Activity", L.Markets_InPlay_YesShort),
            Item(v => Remember(s => s.InPlay = v), No, L.Markets_InPlay_No, "Clock", L.Markets_InPlay_NoShort),
        }, saved.InPlay);
        SelectedTurn = new FilterItems(new ObservableCollection<FilterItem>
        {
            Item(v => Remember(s => s.TurnInPlay = v), Either, L.Markets_Turn_All, "List", L.Markets_Turn_AllShort),
            Item(v => Remember(s => s.TurnInPlay = v), Yes, L.Markets_Turn_Yes, "Play", L.Markets_Turn_YesShort),
            Item(v => Remember(s => s.TurnInPlay = v), No, L.Markets_Turn_No, "Pause", L.Markets_Turn_NoShort),
        }, saved.TurnInPlay);
        SelectedClosePeriod = new FilterItems(new ObservableCollection<FilterItem>
        {
            Item(v => Remember(s => s.Period = v), Today, L.Markets_Period_Today, "Sun", null),
            Item(v => Remember(s => s.Period = v), Hours2, L.Markets_Period_2h, "Clock", L.Markets_Period_2hShort),
            Item(v => Remember(s => s.Period = v), Hours4, L.Markets_Period_4h, "Clock", L.Markets_Period_4hShort),
            Item(v => Remember(s => s.Period = v), Hours8, L.Markets_Period_8h, "Clock", L.Markets_Period_8hShort),
            Item(v => Remember(s => s.Period = v), Hours12, L.Markets_Period_12h, "Clock", L.Markets_Period_12hShort),
            Item(v => Remember(s => s.Period = v), Tomorrow, L.Markets_Period_Tomorrow, "Moon", null),
            Item(v => Remember(s => s.Period = v), Yesterday, L.Markets_Period_Yesterday, "History", null),
        }, saved.Period);
        var volumes = new ObservableCollection<FilterItem>
        {
            new FilterItem(v => Remember(s => s.Volume = v), () => _ = Reload(), 0, Loc.T(L.Markets_Volume_Off), "Coins", Loc.T(L.Markets_Volume_OffShort))
        };
        for (int i = 1; i < MinVolumes.Length; i++)
        {
            string amount = MinVolumes[i].ToString("#,0", System.Globalization.CultureInfo.CurrentCulture);
            volumes.Add(new FilterItem(v => Remember(s => s.Volume = v), () => _ = Reload(), i, Loc.T(L.Markets_Volume_Min) + " " + amount, "Coins", Loc.T(L.Markets_Volume_MinShort) + " " + amount));
        }
        // saved.Volume is the index into MinVolumes.
        SelectedMinVolume = new FilterItems(volumes, saved.Volume);
    }

    /// <summary>An item of a filter that narrows the groups as well as the tree, so both are read again.</summary>
    private FilterItem Item(Action<int> pick, int value, string name, string icon, string? shortName)
        => new FilterItem(pick, () => _ = ReloadSport(), value, Loc.T(name), icon, shortName == null ? null : Loc.T(shortName));

    private void Remember(Action<BetfairMarketSetting> change)
    {
        change(_settingManager.Settings.BetfairMarkets);
        _settingManager.Save(AppSettingType.BetfairMarkets);
    }

    private static BetfairNode Root(BetfairSport? sport) => new BetfairNode { Kind = BetfairNodeKind.Sport, Name = sport?.Name ?? string.Empty };

    #endregion

    #region Loading

    public async Task OnAttached()
    {
        // Only the first attach loads; a later one keeps the tree and filters.
        if (_loadedOnce) return;
        _loadedOnce = true;
        await Load();
    }

    private async Task Load()
    {
        await LoadSports();
        await ReloadSport();
    }

    private async Task ReloadSport()
    {
        await LoadGroups();
        await Reload();
    }

    /// <summary>Markets that started up to a day ago and are still open are kept, so events in play stay listed.</summary>
    private BetfairBrowse Browse()
    {
        // Example at 14:00: 2 hours gives yesterday 14:00 to 16:00 today; Today gives yesterday
        // 14:00 to midnight tonight; Tomorrow gives the next midnight to the one after.
        var now = DateTimeOffset.Now;
        // DateTime.Today is local, so the day edges are local midnights.
        var today = new DateTimeOffset(DateTime.Today);
        var (from, to) = SelectedClosePeriod.Selected switch
        {
            Hours2 => (now.AddDays(-1), now.AddHours(2)),
            Hours4 => (now.AddDays(-1), now.AddHours(4)),
            Hours8 => (now.AddDays(-1), now.AddHours(8)),
            Hours12 => (now.AddDays(-1), now.AddHours(12)),
            Tomorrow => (today.AddDays(1), today.AddDays(2)),
            Yesterday => (today.AddDays(-1), today),
            _ => (now.AddDays(-1), today.AddDays(1)),
        };
        return new BetfairBrowse(Choice(SelectedInPlay.Selected), Choice(SelectedTurn.Selected), from, to);
    }

    private static bool? Choice(int value) => value switch { Yes => true, No => false, _ => null };

    /// <summary>
    /// A saved value out of range takes the nearest end: -1 gives no minimum, 9 gives 100,000.
    /// </summary>
    private decimal MinVolume => MinVolumes[Math.Clamp(SelectedMinVolume.Selected, 0, MinVolumes.Length - 1)];

    private async Task LoadSports()
    {
        var stock = Stock;
        if (stock == null) return;
        BeginLoad();
        try
        {
            // A failed read keeps the previous sports and filter items.
            _sports = await stock.GetSportsAsync(Browse());
        }
        catch (Exception ex)
        {
            ReportLoadError(ex);
            return;
        }
        finally
        {
            EndLoad();
        }
        // With no sports listed, the previous sport and items stay.
        if (_sports.Count == 0) return;
        // A saved sport that is listed wins, then the default sport, then the first.
        var saved = _settingManager.Settings.BetfairMarkets.Sport ?? DefaultSport;
        // FindIndex gives -1 for an id that isn't listed, which Max turns into the first sport.
        int chosen = Math.Max(0, _sports.ToList().FindIndex(s => s.Id == saved));
        _sport = _sports[chosen];
        var items = new List<FilterItem>();
        for (int i = 0; i < _sports.Count; i++)
            items.Add(new FilterItem(PickSport, () => _ = ReloadSport(), i, _sports[i].Name, SportIcons.Resolve(_sports[i].Name), null));
        // The chosen index marks the sport in the menu.
        SelectedSport.Fill(items, chosen);
    }

    private void PickSport(int index)
    {
        if (index < 0 || index >= _sports.Count) return;
        _sport = _sports[index];
        // The group belongs to the previous sport.
        _group = null;
        Remember(settings => settings.Sport = _sport.Id);
    }

    private async Task LoadGroups()
    {
        var stock = Stock;
        var sport = _sport;
        if (stock == null || sport == null) return;
        BeginLoad();
        try
        {
            _groups = await stock.GetGroupsAsync(sport.Id, Browse());
        }
        catch (Exception ex)
        {
            ReportLoadError(ex);
            // After a failure, only the "all" item is listed and the filter is disabled.
            _groups = [];
        }
        finally
        {
            EndLoad();
        }
        var items = new List<FilterItem>
        {
            new FilterItem(PickGroup, () => _ = Reload(), AllGroups, Loc.T(BetfairSportIds.IsRacing(sport.Id) ? L.Markets_AllCountries : L.Markets_AllCompetitions), "List", null)
        };
        int selected = AllGroups;
        for (int i = 0; i < _groups.Count; i++)
        {
            items.Add(new FilterItem(PickGroup, () => _ = Reload(), i, _groups[i].Name, "List", null));
            // Groups are matched by id, as each read gives new objects.
            if (_groups[i].Id == _group?.Id)
                selected = i;
        }
        // A group no longer listed falls back to all of them.
        _group = selected == AllGroups ? null : _groups[selected];
        SelectedGroup.Fill(items, selected);
        IsGroupFilterEnabled = _groups.Count > 0;
    }

    private void PickGroup(int index)
    {
        // The "all" item's value -1 falls outside the list and clears the group.
        _group = index >= 0 && index < _groups.Count ? _groups[index] : null;
    }

    /// <summary>Resets the filters to show everything of the sport, and reads it again.</summary>
    [RelayCommand]
    private async Task Filter()
    {
        SelectedInPlay.Set(Either);
        SelectedTurn.Set(Either);
        SelectedClosePeriod.Set(Today);
        SelectedMinVolume.Set(0);
        // The group isn't saved, so only the in-memory choice is cleared. The sport and search
        // text stay.
        _group = null;
        // All four reset values go out in one save.
        Remember(settings => { settings.InPlay = Either; settings.TurnInPlay = Either; settings.Period = Today; settings.Volume = 0; });
        // No sport means the sports were never read, so everything is read again.
        if (_sport == null)
            await Load();
        else
            await ReloadSport();
    }

    private async Task Reload()
    {
        var stock = Stock;
        var sport = _sport;
        // The version is taken before the null check, so even a reload that only clears the tree
        // makes a slower one still in flight drop its result.
        int version = ++_reloadVersion;
        if (stock == null || sport == null)
        {
            // Without a session or sport, the tree is emptied.
            RootNode = Root(null);
            return;
        }
        BeginLoad();
        // The old rows go at once, so they aren't shown under the new filters while loading.
        RootNode = Root(sport);
        try
        {
            string text = SearchText.Trim();
            // Rows go into a new root that replaces RootNode only once complete, so a half-filled
            // tree is never shown.
            var root = Root(sport);
            // Three characters or more search the sport's markets, whatever the other filters; with
            // no group chosen the sport's groups are the first level, else the group's events.
            IReadOnlyList<BetfairNode> nodes = text.Length >= SearchMinimum ? await Found(stock, sport, text)
                : _group == null && _groups.Count > 0 ? GroupNodes(stock, sport)
                : await EventNodes(stock, sport, _group);
            // A newer reload started meanwhile, so this result no longer matches the filters.
            if (version != _reloadVersion) return;
            foreach (var node in nodes)
                root.Nodes.Add(node);
            RootNode = root;
            // Only the search length is logged, not its text.
            _logger.Info($"[BFMV][Reload] {sport.Name} group={_group?.Name ?? "all"} inPlay={SelectedInPlay.Selected} turn={SelectedTurn.Selected} period={SelectedClosePeriod.Selected} volume={MinVolume} search={text.Length}: {nodes.Count} rows");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "[BFMV][Reload] Failed to load " + sport.Name);
            _view?.Show(NotificationType.Error, "Failed to load markets", ex.Message);
        }
        finally
        {
            EndLoad();
        }
    }

    private IReadOnlyList<BetfairNode> GroupNodes(BetfairStock stock, BetfairSport sport)
    {
        var nodes = new List<BetfairNode>();
        foreach (var group in _groups)
        {
            // Errors of the lazy child load are reported through OnError.
            var node = new BetfairNode { Kind = BetfairNodeKind.Country, Name = group.Name, OnError = ReportLoadError };
            // Each row captures its own group, as foreach gives a new variable per iteration.
            node.SetChildLoader(() => WithProgress(() => EventNodes(stock, sport, group)));
            nodes.Add(node);
        }
        return nodes;
    }

    /// <summary>
    /// The events of the sport or group, in play first, then by start. Each shows what its main
    /// (match odds) market matched and the score of a game in play; its markets are read when it
    /// is expanded.
    /// </summary>
    private async Task<IReadOnlyList<BetfairNode>> EventNodes(BetfairStock stock, BetfairSport sport, BetfairGroup? group)
    {
        var browse = Browse();
        var events = await stock.GetEventsAsync(sport.Id, browse, group);
        if (events.Count == 0)
            return [];
        var ids = events.Select(e => e.Id).ToList();
        var main = await stock.GetMainMarketsAsync(sport.Id, ids, browse);
        // With the in-play filter set, every event already matches it, so Yes marks all as in play
        // and No marks none, with no second read. With Either, the in-play events are read
        // separately to mark and sort them.
        var live = browse.InPlay is { } only
            ? (only ? ids.ToHashSet() : new HashSet<string>())
            : (await stock.GetEventsAsync(sport.Id, browse with { InPlay = true }, group)).Select(e => e.Id).ToHashSet();
        decimal min = MinVolume;
        var nodes = new Dictionary<string, BetfairNode>();
        // In-play events come first (false sorts before true), then by start with undated events
        // last, then by name so equal starts keep a fixed order.
        foreach (var e in events.OrderBy(e => !live.Contains(e.Id)).ThenBy(e => e.OpenDate ?? DateTimeOffset.MaxValue).ThenBy(e => e.Name, StringComparer.Ordinal))
        {
            // An event whose main market matched less than the minimum is left out; one without a
            // main market (a race) is kept, and its markets are held to the minimum when read.
            decimal matched = main.TryGetValue(e.Id, out var market) ? market.Matched : 0m;
            if (market != null && matched < min)
                continue;
            // GameId is the event id, which is how Scores matches games back to rows.
            var stockEvent = new StockEvent { Id = e.Id, GameId = e.Id, Name = e.Name, SportId = sport.Id, SportName = sport.Name, StartAt = e.OpenDate?.ToUnixTimeMilliseconds() };
            var node = EventNode(sport, e.Name, e.CountryCode, e.OpenDate, live.Contains(e.Id), matched);
            // The branch keeps this reload's browse window and minimum. Expanding an event later
            // reads its markets for the period as it was then, not from the current time.
            node.SetChildLoader(() => WithProgress(() => MarketNodes(stock, stockEvent, browse, min)));
            // A repeated event id replaces the earlier row.
            nodes[e.Id] = node;
        }
        await Scores(stock, nodes);
        return nodes.Values.ToList();
    }

    private BetfairNode EventNode(BetfairSport sport, string name, string? country, DateTimeOffset? start, bool inPlay, decimal matched)
    {
        string? picture = SportIcons.Picture(sport.Name);
        return new BetfairNode
        {
            Kind = BetfairSportIds.IsRacing(sport.Id) ? BetfairNodeKind.Race : BetfairNodeKind.Event,
            Name = name,
            SvgIcon = picture,
            IconKind = picture == null ? SportIcons.Resolve(sport.Name) : null,
            Country = country,
            StartAt = start,
            IsInPlay = inPlay,
            Matched = matched,
            OnError = ReportLoadError,
        };
    }

    /// <summary>The scores of the games in play, read once; a failed read leaves the rows without one.</summary>
    private async Task Scores(BetfairStock stock, Dictionary<string, BetfairNode> nodes)
    {
        // Only in-play rows get a score, and no read is made when no event is in play.
        var live = nodes.Where(n => n.Value.IsInPlay).Select(n => n.Key).ToList();
        if (live.Count == 0)
            return;
        try
        {
            foreach (var game in await stock.GetGamesAsync(live))
            {
                // Games are matched by GameId, which EventNodes sets to the event id used as the
                // key. A game not among the rows is skipped.
                if (!nodes.TryGetValue(game.GameId, out var node))
                    continue;
                node.ScoreText = game.Score;
                node.ClockText = game.Elapsed;
                node.IsClockStopped = !game.IsLive;
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "[BFMV][Scores] Failed to read the scores");
        }
    }

    private async Task<IReadOnlyList<BetfairNode>> MarketNodes(BetfairStock stock, StockEvent stockEvent, BetfairBrowse browse, decimal min)
    {
        var markets = await stock.GetEventMarketsAsync([stockEvent.Id], browse);
        // Each market is held to the minimum on its own matched amount, even under an event that
        // passed.
        return markets.Where(m => m.Matched >= min)
            .Select(m => MarketNode(new StockMarket(stockEvent) { Id = m.Id, Name = m.Name }))
            .ToList();
    }

    private static BetfairNode MarketNode(StockMarket market)
        => new BetfairNode { Kind = BetfairNodeKind.Market, Name = market.Name ?? market.Id, Market = market };

    /// <summary>The sport's markets whose name or event name holds the text, under their events.</summary>
    private async Task<IReadOnlyList<BetfairNode>> Found(BetfairStock stock, BetfairSport sport, string text)
    {
        // At most 200 markets come back, so a broad search may not list every match.
        var page = await stock.GetMarketsAsync(new StockMarketFilter { Search = text, TypeId = sport.Id, Limit = SearchLimit });
        var nodes = new List<BetfairNode>();
        // Markets are grouped under their event; events are ordered by their first market's start,
        // with undated ones last.
        foreach (var markets in page.Markets.GroupBy(m => m.EventId).OrderBy(g => g.First().StartAt ?? long.MaxValue))
        {
            var first = markets.First();
            var start = first.StartAt is { } at ? DateTimeOffset.FromUnixTimeMilliseconds(at) : (DateTimeOffset?)null;
            // Search rows carry no country, in-play flag or matched amount.
            var node = EventNode(sport, first.EventName ?? first.EventId, null, start, false, 0m);
            foreach (var market in markets)
                node.Nodes.Add(MarketNode(market));
            // Expanded because its markets are already filled in, with no child loader.
            node.IsExpanded = true;
            nodes.Add(node);
        }
        return nodes;
    }

    public Task OpenMarket(StockMarket market, bool ladder)
    {
        // Without the ladder the market opens in the tennis window, as the other browsers do.
        return ladder ? _opener.OpenAsync(market, ladder, _view) : _opener.OpenTennisAsync(market, _view);
    }

    /// <summary>
    /// Lazy child loads count towards IsLoading like the top-level reads.
    /// </summary>
    private async Task<IReadOnlyList<BetfairNode>> WithProgress(Func<Task<IReadOnlyList<BetfairNode>>> load)
    {
        BeginLoad();
        try
        {
            return await load();
        }
        finally
        {
            EndLoad();
        }
    }

    /// <summary>A counter, so overlapping loads keep IsLoading true until the last one ends.</summary>
    private void BeginLoad()
    {
        _loads++;
        IsLoading = true;
    }

    private void EndLoad()
    {
        _loads--;
        // Clamped at zero, so an extra EndLoad can't leave the count below zero and make a later
        // load end early.
        if (_loads <= 0)
        {
            _loads = 0;
            IsLoading = false;
        }
    }

    private void ReportLoadError(Exception ex)
    {
        _logger.Error(ex, "[BFMV][ReportLoadError] Failed to load tree branch");
        _view?.Show(NotificationType.Error, "Failed to load", ex.Message);
    }

    partial void OnIsLoadingChanged(bool value)
    {
        // IsEmpty and IsBusy are computed, so their changes are raised here.
        OnPropertyChanged(nameof(IsEmpty));
        OnPropertyChanged(nameof(IsBusy));
    }

    partial void OnRootNodeChanged(BetfairNode value)
    {
        // IsEmpty also depends on the rows.
        OnPropertyChanged(nameof(IsEmpty));
    }

    partial void OnIsSearchChanged(bool value)
    {
        // Saved at once, so the mode is restored next start. Turning search off with the text
        // already empty doesn't reload, as an equal value raises no change.
        Remember(settings => settings.Search = value);
        // Clearing the text reloads the browse tree.
        if (!value)
            SearchText = string.Empty;
    }

    partial void OnSearchTextChanged(string value)
    {
        // Each keystroke cancels the previous pause, so only the latest text is searched.
        _typing?.Cancel();
        // A new source per keystroke; cancelling the old one ends its pending delay.
        var pending = new CancellationTokenSource();
        _typing = pending;
        _ = ReloadWhenIdle(pending.Token);
    }

    private async Task ReloadWhenIdle(CancellationToken ct)
    {
        try
        {
            // Waits 300 ms after the last keystroke.
            await Task.Delay(TypingPause, ct);
        }
        catch (OperationCanceledException)
        {
            // A cancelled pause gives way to the newer keystroke's reload.
            return;
        }
        // Text under three characters reloads the browse tree.
        await Reload();
    }

    #endregion
}
