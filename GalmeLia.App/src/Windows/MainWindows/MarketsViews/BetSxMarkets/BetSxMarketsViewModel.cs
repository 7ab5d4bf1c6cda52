/*
 * Browses an exchange's sports, leagues, market groups and events, and exposes them as a tree of
 * MarketNode rows with filter bars. OnAttached runs Load once, which fetches sports, then leagues
 * for the chosen sport (rebuilding the league and group filters), then Reload, which fetches
 * events for the current filters or search text. Each filter item gets a pick callback that
 * updates private state and persists it through Remember, plus a second callback that starts a
 * reload. Event rows load their market folders lazily through a child loader. A pending-load
 * counter drives IsLoading, and a version counter discards results from stale reloads.
 */
using System.Collections.ObjectModel;
using Avalonia.Controls.Notifications;
using BetSx.Stock;
using BetSx.Stock.Discovery;
using BetSx.Stock.Market;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Icons;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Markets;
using GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;
using GalmeLia.Stock.Markets;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Localization;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetSxMarkets
{
	public partial class BetSxMarketsViewModel : ObservableObject
	{
		#region Fields

		private const string DefaultSport = "Soccer";
		/// <summary>
		/// Filter value meaning "all" for the league and group filters; every other value is an
		/// index into _leagues or _groups.
		/// </summary>
		private const int AllItems = -1;
		/// <summary>
		/// Values of the live filter; LiveChoice and PickLive map them to and from the _live and
		/// _today flags.
		/// </summary>
		private const int AllGames = 0;
		private const int LiveGames = 1;
		private const int TodayGames = 2;
		/// <summary>
		/// Trimmed search text shorter than this is ignored, and the normal browse filters are used
		/// instead.
		/// </summary>
		private const int SearchMinimum = 3;
		/// <summary>
		/// Debounce delay: a reload runs only after the search text has stayed unchanged this long.
		/// </summary>
		private static readonly TimeSpan TypingPause = TimeSpan.FromMilliseconds(300);

		private readonly IStockSession _session;
		private readonly ISettingManager _settingManager;
		private readonly IMarketOpener _opener;
		private readonly ILogger _logger;
		private readonly Notifications.INotificationShow? _view;
		/// <summary>
		/// Lists returned by the last fetch; filter item values index into these, so they are
		/// replaced together with their filters.
		/// </summary>
		private IReadOnlyList<BetSxSport> _sports = Array.Empty<BetSxSport>();
		private IReadOnlyList<BetSxLeague> _leagues = Array.Empty<BetSxLeague>();
		private List<BetSxGroup> _groups = new List<BetSxGroup>();
		private BetSxSport? _sport;
		/// <summary>
		/// Selected league and group ids; null means all.
		/// </summary>
		private string? _league;
		private string? _group;
		private bool _live;
		private bool _today;
		private bool _loadedOnce;
		/// <summary>
		/// Number of loads in flight; IsLoading stays true until it drops back to zero.
		/// </summary>
		private int _loads;
		/// <summary>
		/// Incremented by every Reload so a slower, earlier reload can tell it was overtaken.
		/// </summary>
		private int _reloadVersion;
		/// <summary>
		/// Source for the pending debounced reload; replaced and cancelled on each search text
		/// change.
		/// </summary>
		private CancellationTokenSource? _typing;

		#endregion

		#region Properties

		[ObservableProperty]
		private bool _isLoading;

		[ObservableProperty]
		private ObservableCollection<MarketNode> _markets = new ObservableCollection<MarketNode>();

		[ObservableProperty]
		private FilterItems _sportFilters;

		/// <summary>
		/// Assigned in both constructors because it has no initializer.
		/// </summary>
		public FilterItems LiveFilters { get; }
		public FilterItems LeagueFilters { get; } = new FilterItems(new ObservableCollection<FilterItem>(), AllItems);
		public FilterItems GroupFilters { get; } = new FilterItems(new ObservableCollection<FilterItem>(), AllItems);

		[ObservableProperty]
		private bool _hasLeagues;

		[ObservableProperty]
		private bool _showSearch;

		[ObservableProperty]
		private string _searchText = string.Empty;

		[ObservableProperty]
		private bool _mainLines;

		#endregion

		#region Initialization

		/// <summary>
		/// Design-time constructor with mock data
		/// </summary>
		public BetSxMarketsViewModel()
		{
			LiveFilters = new FilterItems(LiveItems(), AllGames);
			_sportFilters = new FilterItems(DesignFilters(DefaultSport, "Goal"), AllGames);
			LeagueFilters.Fill(DesignFilters("Campeonato Brasileiro", "Goal"), AllGames);
			GroupFilters.Fill(DesignFilters("Game Lines", "ListFilter"), AllGames);
			_hasLeagues = true;
			_showSearch = true;
			var serieA = new MarketNode
			{
				Kind = NodeKind.Type,
				DisplayName = "Campeonato Brasileiro",
				Icon = "Goal",
				ChildCount = 1,
				IsExpanded = true
			};
			var match = new MarketNode
			{
				Kind = NodeKind.Event,
				DisplayName = "Mirassol v Atletico Mineiro",
				Detail = "21:30",
				IsExpanded = true
			};
			match.Items.Add(new MarketNode
			{
				Kind = NodeKind.Market,
				DisplayName = "Over 2.0 / Under 2.0",
				State = StockMarketState.Open
			});
			serieA.Items.Add(match);
			_markets = new ObservableCollection<MarketNode> { serieA };
		}

		private ObservableCollection<FilterItem> DesignFilters(string name, string icon)
		{
			return new ObservableCollection<FilterItem>
			{
				new FilterItem(_ => { }, () => { }, AllGames, name, icon, null)
			};
		}

		/// <summary>
		/// Runtime constructor: restores the saved filter state before any data is loaded.
		/// </summary>
		public BetSxMarketsViewModel(IStockSession session, ISettingManager settingManager, IMarketOpener opener, ILogger logger, Notifications.INotificationShow? view = null)
		{
			_session = session;
			_settingManager = settingManager;
			_opener = opener;
			_logger = logger;
			_view = view;
			// IsBusy includes the opener's state, so its changes must be re-announced here.
			opener.OpeningChanged += (_, _) => OnPropertyChanged(nameof(IsBusy));
			var saved = settingManager.Settings.BetSxMarkets;
			_live = saved.Live;
			// The live filter is a single choice, so a saved Live setting overrides a saved Today
			// setting.
			_today = saved.Today && !saved.Live;
			_league = saved.League;
			_group = saved.Group;
			_mainLines = saved.MainLines;
			_showSearch = saved.Search;
			LiveFilters = new FilterItems(LiveItems(), LiveChoice());
		}

		/// <summary>
		/// Live takes precedence over Today; with neither flag set the result is AllGames.
		/// </summary>
		private int LiveChoice()
		{
			if (_live) return LiveGames;
			if (_today) return TodayGames;
			return AllGames;
		}

		private BetSxStock? Stock => _session.Current as BetSxStock;

		public bool IsEmpty => !IsLoading && Markets.Count == 0;
		public bool IsBusy => IsLoading || (_opener?.IsOpening ?? false);
		public bool LiveOn => _live;

		/// <summary>
		/// A cancelled delay means a newer keystroke arrived, so only the last pending call reaches
		/// Reload.
		/// </summary>
		private async Task ReloadWhenIdle(CancellationToken ct)
		{
			try
			{
				await Task.Delay(TypingPause, ct);
			}
			catch (OperationCanceledException)
			{
				return;
			}
			await Reload();
		}

		#endregion

		#region Filters

		private ObservableCollection<FilterItem> LiveItems()
		{
			return new ObservableCollection<FilterItem>
			{
				new FilterItem(PickLive, () => _ = Reload(), AllGames, Loc.T("Markets_InPlay_All"), "Infinity", null),
				new FilterItem(PickLive, () => _ = Reload(), TodayGames, Loc.T("Markets_Period_Today"), "CalendarDays", null),
				new FilterItem(PickLive, () => _ = Reload(), LiveGames, Loc.T("Markets_InPlay_Yes"), "Radio", null)
			};
		}

		/// <summary>
		/// For example value 2 (TodayGames) sets _live false and _today true; the reload comes from
		/// the item's separate callback.
		/// </summary>
		private void PickLive(int value)
		{
			_live = value == LiveGames;
			_today = value == TodayGames;
			OnPropertyChanged(nameof(LiveOn));
			Remember(settings => settings.Live = _live);
			Remember(settings => settings.Today = _today);
		}

		/// <summary>
		/// _settingManager is null when the design-time constructor was used, so nothing is
		/// persisted then.
		/// </summary>
		private void Remember(Action<BetSxMarketSetting> change)
		{
			if (_settingManager == null) return;
			change(_settingManager.Settings.BetSxMarkets);
			_settingManager.Save(AppSettingType.BetSxMarkets);
		}

		#endregion

		#region Loading

		/// <summary>
		/// Only the first attach loads; later attaches keep the current tree until Refresh.
		/// </summary>
		public async Task OnAttached()
		{
			if (_loadedOnce) return;
			_loadedOnce = true;
			await Load();
		}

		/// <summary>
		/// Order matters: leagues need the chosen sport, and Reload needs both the sport and the
		/// validated league.
		/// </summary>
		private async Task Load()
		{
			await LoadSports();
			await LoadLeagues();
			await Reload();
		}

		private async Task LoadSports()
		{
			var stock = Stock;
			if (stock == null) return;
			BeginLoad();
			try
			{
				_sports = await stock.GetSportsAsync();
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
			// With no sports, _sport and SportFilters keep their previous values.
			if (_sports.Count == 0) return;
			var saved = _settingManager.Settings.BetSxMarkets.Sport;
			// A saved sport id wins and stops the search; without a saved id, the last sport named
			// Soccer is taken; a saved id that no longer exists falls back to index 0.
			int chosen = 0;
			for (int i = 0; i < _sports.Count; i++)
			{
				if (saved != null && _sports[i].Id == saved.Value)
				{
					chosen = i;
					break;
				}
				if (saved == null && _sports[i].Name == DefaultSport)
					chosen = i;
			}
			_sport = _sports[chosen];
			var items = new ObservableCollection<FilterItem>();
			for (int i = 0; i < _sports.Count; i++)
			{
				items.Add(new FilterItem(PickSport, () => _ = ReloadSport(), i, _sports[i].Name, SportIcons.Resolve(_sports[i].Name), null));
			}
			// Replaced rather than filled, so the property change notification rebinds the filter
			// bar.
			SportFilters = new FilterItems(items, chosen);
		}

		/// <summary>
		/// League and group ids belong to the previous sport, so they are cleared and persisted as
		/// all.
		/// </summary>
		private void PickSport(int index)
		{
			if (index < 0 || index >= _sports.Count) return;
			_sport = _sports[index];
			_league = null;
			_group = null;
			Remember(settings => { settings.Sport = _sport.Id; settings.League = null; settings.Group = null; });
		}

		private async Task ReloadSport()
		{
			await LoadLeagues();
			await Reload();
		}

		private async Task LoadLeagues()
		{
			var stock = Stock;
			var sport = _sport;
			if (stock == null || sport == null) return;
			BeginLoad();
			try
			{
				_leagues = await stock.GetLeaguesAsync(sport.Id);
			}
			catch (Exception ex)
			{
				ReportLoadError(ex);
				// On failure the leagues become empty, so both filters fall back to their all
				// item.
				_leagues = Array.Empty<BetSxLeague>();
			}
			finally
			{
				EndLoad();
			}
			// Group filters are derived from _leagues, so they must be rebuilt after the league
			// fetch.
			BuildLeagueFilters();
			BuildGroupFilters();
		}

		/// <summary>
		/// Keeps the saved league selected if it still exists in the new list; otherwise _league is
		/// reset to all.
		/// </summary>
		private void BuildLeagueFilters()
		{
			var items = new List<FilterItem>
			{
				new FilterItem(PickLeague, () => _ = Reload(), AllItems, Loc.T("Markets_AllCompetitions"), "LayoutGrid", null)
			};
			int selected = AllItems;
			for (int i = 0; i < _leagues.Count; i++)
			{
				items.Add(new FilterItem(PickLeague, () => _ = Reload(), i, _leagues[i].Name, SportIcons.Resolve(_sport?.Name), null));
				if (_leagues[i].Id == _league)
					selected = i;
			}
			if (selected == AllItems)
				_league = null;
			LeagueFilters.Fill(items, selected);
			// Lets the view hide the league bar when the sport has no leagues.
			HasLeagues = _leagues.Count > 0;
		}

		private void PickLeague(int index)
		{
			_league = (index >= 0 && index < _leagues.Count) ? _leagues[index].Id : null;
			Remember(settings => settings.League = _league);
		}

		private void BuildGroupFilters()
		{
			// Groups are merged across leagues by id; the first occurrence in league order
			// supplies the name and position.
			var seen = new HashSet<string>();
			_groups = new List<BetSxGroup>();
			foreach (var league in _leagues)
			{
				foreach (var group in league.Groups)
				{
					if (seen.Add(group.Id))
						_groups.Add(group);
				}
			}
			var items = new List<FilterItem>
			{
				new FilterItem(PickGroup, () => _ = Reload(), AllItems, Loc.T("Markets_AllMarkets"), "ListFilter", null)
			};
			int selected = AllItems;
			for (int i = 0; i < _groups.Count; i++)
			{
				items.Add(new FilterItem(PickGroup, () => _ = Reload(), i, _groups[i].Name, "ListFilter", null));
				if (_groups[i].Id == _group)
					selected = i;
			}
			if (selected == AllItems)
				_group = null;
			GroupFilters.Fill(items, selected);
		}

		private void PickGroup(int index)
		{
			_group = (index >= 0 && index < _groups.Count) ? _groups[index].Id : null;
			Remember(settings => settings.Group = _group);
		}

		/// <summary>
		/// Without a sport the whole chain runs again; otherwise the sports list is kept and only
		/// leagues and events are fetched.
		/// </summary>
		[RelayCommand]
		private async Task Refresh()
		{
			if (_sport == null)
				await Load();
			else
				await ReloadSport();
		}

		private BetSxBrowse Browse(BetSxSport sport, string? leagueId)
		{
			return new BetSxBrowse
			{
				SportId = sport.Id,
				LeagueId = leagueId,
				LiveOnly = _live,
				TodayOnly = _today,
				Group = _group,
				MainLinesOnly = MainLines
			};
		}

		private async Task Reload()
		{
			var stock = Stock;
			var sport = _sport;
			// The version is taken before any early return, so even an aborted reload invalidates
			// older ones still running.
			int version = ++_reloadVersion;
			if (stock == null || sport == null)
			{
				Markets = new ObservableCollection<MarketNode>();
				return;
			}
			BeginLoad();
			// Cleared before fetching so rows from the previous filters never show during the
			// load.
			Markets = new ObservableCollection<MarketNode>();
			try
			{
				string text = SearchText.Trim();
				ObservableCollection<MarketNode> found;
				// Search sends only the text and sport id, so the league, live, today, group and
				// main-lines filters do not apply to it.
				if (text.Length >= SearchMinimum)
				{
					found = await SearchTree(stock, sport, text);
				}
				else
				{
					var events = await stock.GetEventsAsync(Browse(sport, _league));
					found = EventNodes(events);
				}
				// A newer reload started meanwhile, so this result no longer matches the filters.
				if (version != _reloadVersion) return;
				Markets = found;
				_logger.Info($"[SXMV][Reload] {sport.Name} league={_league ?? "all"} live={_live} group={_group ?? "all"} today={_today} main={MainLines} search={text.Length}: {Markets.Count} rows");
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "[SXMV][Reload] Failed to load " + sport.Name);
				_view?.Show(NotificationType.Error, "Failed to load markets", ex.Message);
			}
			finally
			{
				EndLoad();
			}
		}

		private async Task<ObservableCollection<MarketNode>> SearchTree(BetSxStock stock, BetSxSport sport, string text)
		{
			var events = await stock.SearchAsync(text, sport.Id);
			var result = new ObservableCollection<MarketNode>();
			foreach (var sxEvent in ByStart(events))
				result.Add(LazyEvent(sxEvent, sport));
			return result;
		}

		private ObservableCollection<MarketNode> EventNodes(IReadOnlyList<BetSxEventInfo> events)
		{
			var nodes = new ObservableCollection<MarketNode>();
			foreach (var sxEvent in ByStart(events))
				nodes.Add(BuildEvent(sxEvent));
			return nodes;
		}

		/// <summary>
		/// In-play events come first (false sorts before true), then events with a start time in
		/// ascending order, then the rest; ties are broken by ordinal name.
		/// </summary>
		private static IEnumerable<BetSxEventInfo> ByStart(IEnumerable<BetSxEventInfo> events)
		{
			return events.OrderBy(e => !e.InPlay)
				.ThenBy(e => !e.StartAt.HasValue)
				.ThenBy(e => e.StartAt)
				.ThenBy(e => e.Name, StringComparer.Ordinal);
		}

		/// <summary>
		/// Children are not fetched until the tree asks the node's loader, which shows progress
		/// while it runs.
		/// </summary>
		private MarketNode LazyEvent(BetSxEventInfo sxEvent, BetSxSport sport)
		{
			var node = EventShell(sxEvent);
			string eventId = sxEvent.Id;
			node.SetChildLoader(() => WithProgress(() => TypeFolders(eventId, node)));
			return node;
		}

		private MarketNode BuildEvent(BetSxEventInfo sxEvent)
		{
			var sport = _sport;
			if (_today && sport != null)
				return LazyEvent(sxEvent, sport);
			var node = EventShell(sxEvent);
			string eventId = sxEvent.Id;
			node.SetChildLoader(() => WithProgress(() => TypeFolders(eventId, node)));
			return node;
		}

		/// <summary>
		/// Resolves the event through the session's market provider, fetches its markets and the
		/// event's per-market volumes, then builds one folder per market type.
		/// </summary>
		private async Task<IReadOnlyList<MarketNode>> TypeFolders(string eventId, MarketNode owner)
		{
			var folders = new List<MarketNode>();
			var stock = Stock;
			var held = _session.Markets;
			// Returns no folders when there is no exchange session or market provider, rather than
			// failing.
			if (stock == null || held == null)
				return folders;
			IReadOnlyList<StockMarket> markets;
			IReadOnlyDictionary<string, decimal> volumes;
			try
			{
				// Task.Run keeps the fetch chain off the calling thread.
				markets = await Task.Run(async () =>
				{
					var stockEvent = await held.GetEventAsync(eventId);
					if (stockEvent != null)
						return await held.GetMarketsAsync(stockEvent);
					return Array.Empty<GalmeLia.Stock.Markets.StockMarket>();
				});
				volumes = await Task.Run(() => stock.GetEventVolumesAsync(eventId));
			}
			catch (Exception ex)
			{
				ReportLoadError(ex);
				return folders;
			}
			// Only BetSxMarket instances are grouped; other StockMarket types are left out of the
			// tree. Folders are ordered by the lowest TypeRank in each type, so a type holding
			// ranks 2 and 5 sorts as 2, and ties are broken by name.
			var groups = markets.OfType<BetSxMarket>()
				.GroupBy(m => m.TypeName)
				.OrderBy(g => g.Min(m => m.TypeRank))
				.ThenBy(g => g.Key, StringComparer.Ordinal);
			foreach (var group in groups)
			{
				var byLine = group.OrderBy(m => m.Line ?? 0).ToList();
				// Markets missing from the volume map count as zero matched.
				decimal groupMatched = byLine.Sum(m => volumes.GetValueOrDefault(m.Id));
				var folder = new MarketNode
				{
					Kind = NodeKind.Group,
					DisplayName = group.Key,
					Volume = groupMatched,
					IsExpanded = true
				};
				foreach (var market in byLine)
					folder.Items.Add(MarketLeaf(market, volumes.GetValueOrDefault(market.Id)));
				folders.Add(folder);
			}
			// The event row shows the total matched volume of all its folders.
			owner.Volume = folders.Sum(f => f.Volume);
			return folders;
		}

		private MarketNode EventShell(BetSxEventInfo sxEvent)
		{
			return new MarketNode
			{
				Kind = NodeKind.Event,
				ScopeId = sxEvent.Id,
				DisplayName = sxEvent.Name,
				Detail = When(sxEvent.StartAt),
				StartAt = sxEvent.StartAt,
				InPlay = sxEvent.InPlay,
				OnError = ReportLoadError
			};
		}

		/// <summary>
		/// Starts on the local current day show only hours and minutes; other days also show day
		/// and month.
		/// </summary>
		private static string? When(DateTimeOffset? start)
		{
			if (start is not { } at) return null;
			var local = at.ToLocalTime();
			if (local.Date == DateTime.Today)
				return local.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);
			return local.ToString("dd.MM HH:mm", System.Globalization.CultureInfo.InvariantCulture);
		}

		private MarketNode MarketLeaf(StockMarket market, decimal matched)
		{
			// Falls back to the market id when the market has no name.
			return new MarketNode
			{
				Kind = NodeKind.Market,
				DisplayName = market.Name ?? market.Id,
				State = market.State,
				InPlay = market.InPlay,
				Market = market,
				Volume = matched
			};
		}

		public Task OpenMarket(StockMarket market, bool ladder)
		{
			return _opener.OpenAsync(market, ladder, _view);
		}

		/// <summary>
		/// Wraps a lazy child load in the shared load counter so IsLoading covers it too.
		/// </summary>
		private async Task<IReadOnlyList<MarketNode>> WithProgress(Func<Task<IReadOnlyList<MarketNode>>> load)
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

		private void BeginLoad()
		{
			_loads++;
			IsLoading = true;
		}

		/// <summary>
		/// Clamped at zero so an unmatched EndLoad cannot leave the counter negative.
		/// </summary>
		private void EndLoad()
		{
			_loads--;
			if (_loads <= 0)
			{
				_loads = 0;
				IsLoading = false;
			}
		}

		private void ReportLoadError(Exception ex)
		{
			_logger.Error(ex, "[SXMV][ReportLoadError] Failed to load tree branch");
			_view?.Show(NotificationType.Error, "Failed to load", ex.Message);
		}

		/// <summary>
		/// IsEmpty and IsBusy are computed from IsLoading, so their bindings must be refreshed
		/// here.
		/// </summary>
		partial void OnIsLoadingChanged(bool value)
		{
			OnPropertyChanged(nameof(IsEmpty));
			OnPropertyChanged(nameof(IsBusy));
		}

		partial void OnMarketsChanged(ObservableCollection<MarketNode> value)
		{
			OnPropertyChanged(nameof(IsEmpty));
		}

		/// <summary>
		/// Hiding the search bar clears the text, which in turn schedules a debounced reload
		/// without the search.
		/// </summary>
		partial void OnShowSearchChanged(bool value)
		{
			Remember(settings => settings.Search = value);
			if (!value)
				SearchText = string.Empty;
		}

		partial void OnSearchTextChanged(string value)
		{
			// Cancelling the previous source stops its pending delay, so rapid typing yields one
			// reload.
			_typing?.Cancel();
			var pending = new CancellationTokenSource();
			_typing = pending;
			_ = ReloadWhenIdle(pending.Token);
		}

		/// <summary>
		/// Persists the choice and reloads at once, since main lines are part of the browse
		/// request.
		/// </summary>
		partial void OnMainLinesChanged(bool value)
		{
			Remember(settings => settings.MainLines = value);
			_ = Reload();
		}

		#endregion
	}
}
