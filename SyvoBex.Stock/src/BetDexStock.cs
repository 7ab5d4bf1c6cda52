/*
 * Adapts a betting exchange's REST client and WebSocket stream client to the IStock and BetStock
 * contracts, turning venue payloads into the stock's own balances, browse nodes, events, markets,
 * orders, positions, books and game updates. Clients come either from the full constructor or from
 * SetCredentials, and Wire hooks the stream's callbacks to this class, so one of the two must run
 * before anything touches _rest or _stream. Browsing reads a task-cached catalog of every active
 * event, while market, order and position reads page through envelope endpoints up to a fixed page
 * cap. The stream connects lazily and only once through EnsureStreamAsync, and its price, status,
 * wallet and order messages are re-raised as PriceUpdated, BalancesUpdated and OrderUpdated.
 * Background loops (the session keeper started by LoginAsync and the game poller started by
 * SubscribeGamesAsync) are stopped by Dispose.
 */
using System.Collections.Concurrent;
using System.Net.Http;
using SyvoBex.Net;
using SyvoBex.Net.Api;
using SyvoBex.Net.Api.Enums;
using SyvoBex.Stock.Account;
using SyvoBex.Stock.Discovery;
using SyvoBex.Stock.Games;
using SyvoBex.Stock.Markets;
using SyvoBex.Stock.Orders;
using SyvoBex.Stock.Stream;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using GalmeLia.Stock.Markets;
using StockTrade = GalmeLia.Stock.Account.StockTrade;

namespace SyvoBex.Stock;

public sealed class BetDexStock : BetStock, IStock, IDisposable
{
	/// <summary>
	/// Holds the loading task rather than its result, so callers that arrive while a load is
	/// running await the same load; InvalidateBrowse clears it and CatalogAsync replaces it when it
	/// faulted or was canceled.
	/// </summary>
	private Task<BetDexCatalog>? _catalog;
	/// <summary>
	/// Assigned only by Wire; on the parameterless constructor it stays null until SetCredentials
	/// runs, which is what SetCredentials checks to refuse a second call.
	/// </summary>
	private BetDexRestClient _rest;
	private BetDexStreamClient _stream;
	private string _appId;
	private string _apiKey;
	private string _walletId;
	/// <summary>
	/// Raised by PushBalancesAsync after each successful wallet read, both on subscription and on
	/// every wallet message for this wallet.
	/// </summary>
	public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;

	/// <summary>
	/// Leaves the clients unset; SetCredentials must be called before any member that uses the REST
	/// or stream client.
	/// </summary>
	public BetDexStock()
	{
	}

	/// <summary>
	/// Takes ready-made clients, so the UseSandbox endpoint choice in SetCredentials does not apply
	/// here.
	/// </summary>
	public BetDexStock(BetDexRestClient rest, BetDexStreamClient stream, string appId, string apiKey, string walletId)
	{
		Wire(rest, stream, appId, apiKey, walletId);
	}

	public override void SetCredentials(string appId, string apiKey, string walletId)
	{
		// _rest is only assigned by Wire, so a non-null value means this instance already has
		// clients with handlers attached; a second call throws instead of replacing them.
		if (_rest != null)
		{
			throw new InvalidOperationException("Credentials are already set for this stock instance.");
		}
		// UseSandbox picks both endpoints together, so the REST and stream clients always point at
		// the same environment.
		var restUrl = UseSandbox ? BetDexRestClient.SandboxUri : BetDexRestClient.ProdUri;
		var streamUrl = UseSandbox ? BetDexStreamClient.SandboxUri : BetDexStreamClient.ProdUri;
		// The socket sends keep-alives every 5 seconds with a 5-second timeout, and its log lines
		// are routed into this stock's Logger with a prefix that marks them as stream output.
		var stream = new BetDexStreamClient(new FastWebOptions
		{
			Uri = streamUrl,
			KeepAliveInterval = TimeSpan.FromSeconds(5),
			KeepAliveTimeout = TimeSpan.FromSeconds(5),
			Logger = new FastWebLogger(
				"[BetDex WS] ",
				m => Logger.LogInformation("{Message}", m),
				(m, ex) => Logger.LogError(ex, "{Message}", m),
				false)
		});
		// Each credential set gets its own HttpClient, handed to the REST client together with
		// this stock's Logger.
		Wire(new BetDexRestClient(new HttpClient(), restUrl, Logger, null), stream, appId, apiKey, walletId);
	}

	/// <summary>
	/// Stores the clients and credentials, then subscribes this stock's handlers to the stream's
	/// events. The access-token hook forwards every token the REST client reports to the stream
	/// client, so the stream follows login and session renewals without further calls.
	/// </summary>
	private void Wire(BetDexRestClient rest, BetDexStreamClient stream, string appId, string apiKey, string walletId)
	{
		_rest = rest;
		// LogRaw comes from the base class and is copied once here, so changing it later does not
		// reach an already wired REST client.
		_rest.LogRaw = LogRaw;
		_stream = stream;
		_appId = appId;
		_apiKey = apiKey;
		_walletId = walletId;
		_rest.AccessTokenChanged += _stream.SetAccessToken;
		// The channel label only appears in the link log line written by OnSocketStatus.
		_stream.StatusChanged += s => OnSocketStatus(s, "stream");
		_stream.MarketPriceUpdated += OnMarketPrice;
		_stream.MarketStatusUpdated += OnMarketStatus;
		_stream.WalletUpdated += OnWalletUpdate;
		_stream.OrderUpdated += OnOrderUpdate;
	}

	/// <summary>
	/// Cancels the session keeper (present only after LoginAsync) and the game poller before
	/// disposing the stream; clearing _streamOpen stops EnsureStreamAsync from reporting the
	/// disposed stream as connected.
	/// </summary>
	public void Dispose()
	{
		_keepSession?.Cancel();
		_gamesLife.Cancel();
		_stream.Dispose();
		_streamOpen = false;
	}

	/// <summary>
	/// Connecting the stream also subscribes to this wallet's updates, so later changes arrive
	/// through OnWalletUpdate; the immediate push gives subscribers the current balances without
	/// waiting for the first wallet change.
	/// </summary>
	public async Task SubscribeBalancesAsync(CancellationToken ct = default)
	{
		if (!await EnsureStreamAsync(ct))
		{
			throw new InvalidOperationException("BetDEX stream did not connect.");
		}
		Logger.LogInformation("BALANCE BetDex subscribed to wallet updates");
		await PushBalancesAsync("subscribe", ct);
	}

	/// <summary>
	/// A failed read or a missing balance list yields an empty list rather than an exception.
	/// Entries without a currency id are skipped, and missing figures become 0, so a currency that
	/// reports only a total reads as 0 available.
	/// </summary>
	public async Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default)
	{
		var response = await _rest.FetchWalletAsync(_walletId, ct);
		if (!response.IsSuccess || response.Data?.Balances == null)
		{
			return Array.Empty<StockBalance>();
		}
		var result = new List<StockBalance>();
		foreach (var balance in response.Data.Balances)
		{
			if (balance.CurrencyId != null)
			{
				result.Add(new StockBalance
				{
					Currency = balance.CurrencyId,
					Available = balance.BalanceAvailable ?? 0m,
					Total = balance.Balance ?? 0m
				});
			}
		}
		return result;
	}

	/// <summary>
	/// Messages for other wallets are ignored, compared without case. The message's own figures are
	/// only logged; the published balances always come from a fresh REST read, started without
	/// awaiting, and PushBalancesAsync logs its failures itself.
	/// </summary>
	private void OnWalletUpdate(WalletUpdateMessage m)
	{
		if (!string.Equals(m.WalletId, _walletId, StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		Logger.LogInformation("BALANCE BetDex wallet update currency={Currency} balance={Balance} change={Change}", m.CurrencyId, m.Balance, m.Change);
		_ = PushBalancesAsync("wallet update", CancellationToken.None);
	}

	/// <summary>
	/// Reads every balance, logs each as "currency available/total" (12.5 available of 20 logs as
	/// "12.5/20" after the currency), then raises BalancesUpdated. Cancellation propagates; any
	/// other failure is logged and no event is raised.
	/// </summary>
	private async Task PushBalancesAsync(string reason, CancellationToken ct)
	{
		try
		{
			var balances = await GetBalancesAsync(ct);
			var parts = new List<string>();
			foreach (var balance in balances)
			{
				parts.Add($"{balance.Currency} {balance.Available}/{balance.Total}");
			}
			Logger.LogInformation("BALANCE BetDex read after {Reason}: {Balances}", reason, string.Join(", ", parts));
			BalancesUpdated?.Invoke(balances);
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			Logger.LogError(ex, "BALANCE BetDex read after {Reason} failed", reason);
		}
	}

	// Browse data is cached; the next read loads it anew.
	public void InvalidateBrowse() => _catalog = null;

	/// <summary>
	/// Navigates a node tree by the parent's kind: "e" or "m" parents are leaves here and return no
	/// children; no "t" parent and no search text lists the top-level categories; otherwise events
	/// are listed, limited to that category when the parent is a "t" node. A search with no parent
	/// therefore searches events across all categories.
	/// </summary>
	public async Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default)
	{
		StockNodeId.TryParse(filter.ParentId, out string kind, out string id);
		if (kind == "m" || kind == "e")
		{
			return new StockNodePage { Nodes = Array.Empty<StockNode>() };
		}
		if (kind != "t" && string.IsNullOrWhiteSpace(filter.Search))
		{
			return await SportNodesAsync(ct);
		}
		return await EventNodesAsync(filter, kind == "t" ? id : null, ct);
	}

	/// <summary>
	/// The success flag is not consulted here: null data simply gives an empty page. Categories
	/// without an id are skipped, and a missing name falls back to the id.
	/// </summary>
	private async Task<StockNodePage> SportNodesAsync(CancellationToken ct)
	{
		var response = await _rest.FetchCategoriesAsync(ct);
		var nodes = new List<StockNode>();
		if (response.Data != null)
		{
			foreach (var category in response.Data)
			{
				if (category.Id == null)
				{
					continue;
				}
				nodes.Add(new StockNode
				{
					Id = StockNodeId.Make("t", category.Id),
					Name = category.Name ?? category.Id,
					Level = StockNodeLevel.Sport,
					HasChildren = true
				});
			}
		}
		return new StockNodePage { Nodes = nodes };
	}

	/// <summary>
	/// Makes one request for active events, optionally limited to one category, and throws when it
	/// fails. An event counts as in play once it has an actual start and no actual end. Each node
	/// is kept only if Passes accepts it against the filter's dates, in-play flag and search text.
	/// </summary>
	private async Task<StockNodePage> EventNodesAsync(StockMarketFilter filter, string? categoryId, CancellationToken ct)
	{
		var query = new List<(string, string)>
		{
			("active", "true")
		};
		if (categoryId != null)
		{
			query.Add(("categoryIds", categoryId));
		}
		var response = await _rest.FetchEventsAsync(query, ct);
		if (!response.IsSuccess || response.Data == null)
		{
			throw new InvalidOperationException(response.Error ?? "Failed to load events");
		}
		var nodes = new List<StockNode>();
		foreach (var summary in response.Data)
		{
			if (summary.Id == null)
			{
				continue;
			}
			var node = new StockNode
			{
				Id = StockNodeId.Make("e", summary.Id),
				Name = summary.Name ?? summary.Id,
				Level = StockNodeLevel.Event,
				ParentId = filter.ParentId,
				StartAt = summary.ExpectedStartTime?.ToUnixTimeMilliseconds(),
				InPlay = summary.ActualStartTime.HasValue && !summary.ActualEndTime.HasValue,
				HasChildren = true
			};
			if (Passes(node, filter))
			{
				nodes.Add(node);
			}
		}
		// Only a StartsAt sort reorders the nodes; any other sort keeps the order the server
		// returned.
		if (filter.Sort == StockNodeSort.StartsAt)
		{
			nodes.Sort(CompareNodes);
		}
		return new StockNodePage { Nodes = nodes };
	}

	/// <summary>
	/// Date bounds compare in Unix milliseconds. A node with no start passes the From bound but
	/// always fails a To bound, and To is exclusive: with To at 18:00, an event starting at 18:00
	/// is dropped while one at 17:59 stays.
	/// </summary>
	private static bool Passes(StockNode node, StockMarketFilter filter)
	{
		if (filter.From.HasValue && node.StartAt.HasValue && node.StartAt < filter.From.Value.ToUnixTimeMilliseconds())
		{
			return false;
		}
		if (filter.To is { } to && !(node.StartAt is { } startAt && startAt < to.ToUnixTimeMilliseconds()))
		{
			return false;
		}
		if (filter.InPlayOnly && !node.InPlay)
		{
			return false;
		}
		var search = filter.Search;
		// An empty search string means no text filter; a non-empty one must appear in the node
		// name as a case-insensitive substring.
		if (search is not null && search.Length > 0 && !node.Name.Contains(filter.Search!, StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The page size is clamped to 1..200, so a Limit of 0 asks for 1 row and 500 asks for 200. The
	/// filter's TypeId is sent as the category id, and the page token is a plain page number
	/// string.
	/// </summary>
	public async Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default)
	{
		int pageSize = Math.Clamp(filter.Limit, 1, 200);
		var query = new List<(string, string)>
		{
			("active", "true"),
			("size", pageSize.ToString())
		};
		if (filter.TypeId is { } category)
		{
			query.Add(("categoryIds", category));
		}
		if (filter.PageToken is { } pageToken)
		{
			query.Add(("page", pageToken));
		}
		var response = await _rest.FetchEventsEnvelopeAsync(query, ct);
		if (!response.IsSuccess || response.Data == null)
		{
			throw new InvalidOperationException(response.Error ?? "Failed to load events");
		}
		var events = new List<StockEvent>();
		if (response.Data.Events != null)
		{
			foreach (var summary in response.Data.Events)
			{
				// Events with a null or empty id are left out, so a page can return fewer events
				// than its size.
				if (summary.Id is { } eventId && eventId.Length > 0)
				{
					events.Add(BetDexEvents.Of(summary.Id, summary.Name, summary.ExpectedStartTime, filter.TypeId, null));
				}
			}
		}
		var page = response.Data.Meta?.Page;
		string? next = null;
		// A next token exists only while pages remain: on page 0 of 3 it is "1", on page 2 of 3 it
		// is null, and a missing page number or total also ends paging.
		if (page?.PageNumber is { } index && page.TotalPages is { } count && index + 1 < count)
		{
			next = (index + 1).ToString();
		}
		return new StockEventPage { Events = events, NextPageToken = next };
	}

	// The sports offered, from the cached catalog.
	public async Task<IReadOnlyList<BetDexSport>> GetSportsAsync(CancellationToken ct = default)
	{
		var catalog = await CatalogAsync(ct);
		return catalog.Sports;
	}

	// The events matching what the user picked, from the cached catalog; the
	// leagues of the sport are collected in the same pass.
	public async Task<BetDexEventPage> GetEventsAsync(BetDexBrowse browse, CancellationToken ct = default)
	{
		var catalog = await CatalogAsync(ct);
		var matching = new List<BetDexEventInfo>();
		var leagues = new Dictionary<string, BetDexLeague>();
		foreach (var info in catalog.Events)
		{
			// An event whose league is unknown gets a null league, so it only survives the sport
			// check when the browse carries no sport id either.
			var league = LeagueOf(catalog, info);
			if (league?.SportId != browse.SportId)
			{
				continue;
			}
			// With no date choice every event passes the window.
			if (!BetDexDateWindows.Holds(browse.Dates ?? BetDexDates.All, info))
			{
				continue;
			}
			if (browse.Search is { } search && search.Length > 0
				&& !info.Name.Contains(browse.Search, StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}
			// Leagues are gathered before the league filter below, so the league list offers every
			// league of the sport that has an event matching the dates and search, not only the
			// one currently chosen.
			if (league is not null)
			{
				leagues[league.Id] = league;
			}
			// With no league chosen every remaining event matches; otherwise only events of that
			// exact league id.
			if (browse.LeagueId is not { } leagueId || info.LeagueId == leagueId)
			{
				matching.Add(info);
			}
		}
		var leagueList = new List<BetDexLeague>(leagues.Values);
		leagueList.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
		// Events past their scheduled start whose headers don't say in play
		// are asked about.
		await MarkLiveAsync(matching, ct);
		// Sorting happens after MarkLiveAsync so events newly found to be live move to the top.
		matching.Sort(CompareEvents);
		return new BetDexEventPage(leagueList, matching);
	}

	// Asks the open markets of the events past their scheduled start whether
	// any is in play, and marks those events live. A failed check leaves them
	// as they were.
	private async Task MarkLiveAsync(List<BetDexEventInfo> events, CancellationToken ct)
	{
		var now = DateTimeOffset.UtcNow;
		var candidates = new List<string>();
		foreach (var info in events)
		{
			if (info.InPlay)
			{
				continue;
			}
			// Only events already flagged as not in play, with a known start at or before now, are
			// asked about; events without a start time are never checked.
			if (info.StartAt is DateTimeOffset when && when <= now)
			{
				candidates.Add(info.Id);
			}
		}
		if (candidates.Count == 0)
		{
			return;
		}
		// Live ids are collected in full before any event is changed, so a failure in any batch
		// returns from the catch with every event left as it was.
		var live = new HashSet<string>(StringComparer.Ordinal);
		try
		{
			// Event ids go out in batches of LiveBatch per query: 60 candidates make three queries
			// with 25, 25 and 10 ids, each paged through up to MaxEventPages pages of
			// EventPageSize open markets.
			foreach (var chunk in candidates.Chunk(LiveBatch))
			{
				int page = 0;
				while (page < MaxEventPages)
				{
					var query = new List<(string, string)>();
					foreach (var id in chunk)
					{
						query.Add(("eventIds", id));
					}
					query.Add(("statuses", Status.Open.ToString()));
					query.Add(("size", EventPageSize.ToString()));
					query.Add(("page", page.ToString()));
					var response = await _rest.FetchMarketsEnvelopeAsync(query, ct);
					if (!response.IsSuccess || response.Data == null)
					{
						throw new InvalidOperationException(response.Error ?? "Failed to load markets");
					}
					foreach (var market in response.Data.Markets ?? new List<Market>())
					{
						// An event counts as live when any one of its open markets reports in
						// play; the market's event is taken from the first id of its event
						// reference.
						if (market.InPlayStatus == InPlayStatus.InPlay
							&& market.Event?.Ids?.FirstOrDefault() is { } reference)
						{
							live.Add(reference);
						}
					}
					var meta = response.Data.Meta?.Page;
					// The next page number comes from the server's own page index, and paging
					// stops when that index is the last page or the metadata is missing.
					if (meta is { PageNumber: { } index, TotalPages: { } total } && index + 1 < total)
					{
						page = index + 1;
						continue;
					}
					break;
				}
			}
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			Logger.LogWarning(ex, "BetDex live check failed for {Count} started events", candidates.Count);
			return;
		}
		for (int i = 0; i < events.Count; i++)
		{
			if (live.Contains(events[i].Id))
			{
				// The info values are replaced with copies that have InPlay set, and since the
				// caller's list is changed in place, the caller sees the new flags.
				events[i] = events[i] with { InPlay = true };
			}
		}
	}

	/// <summary>
	/// Returns null when the event names no league or the league is not in the catalog.
	/// </summary>
	private static BetDexLeague? LeagueOf(BetDexCatalog catalog, BetDexEventInfo e)
	{
		if (e.LeagueId != null && catalog.Leagues.TryGetValue(e.LeagueId, out var league))
		{
			return league;
		}
		return null;
	}

	/// <summary>
	/// Live events come first, then earlier starts, with a missing start treated as the latest
	/// possible time, then names compared without case.
	/// </summary>
	private static int CompareEvents(BetDexEventInfo a, BetDexEventInfo b)
	{
		if (a.InPlay != b.InPlay)
		{
			return a.InPlay ? -1 : 1;
		}
		int dates = (a.StartAt ?? DateTimeOffset.MaxValue).CompareTo(b.StartAt ?? DateTimeOffset.MaxValue);
		if (dates != 0)
		{
			return dates;
		}
		return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Wait before the session keeper tries a failed renewal again.
	/// </summary>
	private static readonly TimeSpan RenewRetry = TimeSpan.FromSeconds(30);
	/// <summary>
	/// Rows per page for event and market queries; with MaxEventPages of 20 a single paged read
	/// covers at most 4000 rows.
	/// </summary>
	private const int EventPageSize = 200;
	/// <summary>
	/// Number of event ids sent in one market query by MarkLiveAsync.
	/// </summary>
	private const int LiveBatch = 25;
	/// <summary>
	/// Upper bound on pages fetched by every paging loop in this class, including the order reads.
	/// </summary>
	private const int MaxEventPages = 20;

	/// <summary>
	/// Same ordering as CompareEvents without the live rule: nodes with no start sort last, ties
	/// are broken by name without case.
	/// </summary>
	private static int CompareNodes(StockNode a, StockNode b)
	{
		int dates = (a.StartAt ?? long.MaxValue).CompareTo(b.StartAt ?? long.MaxValue);
		if (dates != 0)
		{
			return dates;
		}
		return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Reuses a cached task that is still running or has succeeded, and starts a new load only when
	/// none exists or the last one faulted or was canceled. The token of the call that starts a
	/// load is the one that governs it for every later caller sharing that task.
	/// </summary>
	private Task<BetDexCatalog> CatalogAsync(CancellationToken ct)
	{
		var task = _catalog;
		if (task == null || task.IsFaulted || task.IsCanceled)
		{
			task = LoadCatalogAsync(ct);
			_catalog = task;
		}
		return task;
	}

	// Reads every active event once, paging through them, and keeps the rows of
	// the categories, the leagues, and the events: the browsing views answer
	// from it without reading an event again.
	private async Task<BetDexCatalog> LoadCatalogAsync(CancellationToken ct)
	{
		// A failed category read throws, which faults the cached task, so the next CatalogAsync
		// call loads again.
		var categories = await _rest.FetchCategoriesAsync(ct);
		if (!categories.IsSuccess)
		{
			throw new InvalidOperationException(categories.Error ?? "Failed to load sports");
		}
		var events = new List<Event>();
		var groups = new Dictionary<string, EventGroupSummaryWithDates>();
		var subcategories = new Dictionary<string, SubcategorySummaryWithDates>();
		if (categories.Data != null)
		{
			foreach (var category in categories.Data)
			{
				if (category.Id == null)
				{
					continue;
				}
				// Categories are read one after another, each paging through its events into the
				// shared collections.
				await LoadCategoryAsync(category.Id, events, groups, subcategories, ct);
			}
		}
		// A league's sport is its subcategory; only the subcategories holding a
		// loaded event are listed as sports.
		var leagues = new Dictionary<string, BetDexLeague>();
		foreach (var (id, group) in groups)
		{
			// A league's sport id is the first id of its group's subcategory reference, and may be
			// null when the group names none.
			leagues[id] = new BetDexLeague(id, group.Name ?? id, group.Subcategory?.Ids?.FirstOrDefault());
		}
		var infos = new List<BetDexEventInfo>();
		// Collects the subcategory ids that at least one loaded event reaches through its league,
		// which decides which sports are listed.
		var used = new HashSet<string>();
		foreach (var summary in events)
		{
			if (summary.Id == null)
			{
				continue;
			}
			var name = summary.Name ?? summary.Id;
			var leagueId = summary.EventGroup?.Ids?.FirstOrDefault();
			var info = new BetDexEventInfo(
				summary.Id,
				name,
				leagueId,
				summary.ExpectedStartTime,
				summary.ActualStartTime.HasValue && !summary.ActualEndTime.HasValue);
			// Every event with an id is kept, even one whose league is missing from the catalog;
			// such events are later excluded by any sport filter.
			infos.Add(info);
			if (leagueId != null && leagues.TryGetValue(leagueId, out var league))
			{
				var sportId = league.SportId;
				if (sportId != null)
				{
					used.Add(sportId);
				}
			}
		}
		var sports = new List<BetDexSport>();
		foreach (var (id, subcategory) in subcategories)
		{
			if (used.Contains(id))
			{
				sports.Add(new BetDexSport(id, subcategory.Name ?? id));
			}
		}
		sports.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
		return new BetDexCatalog(sports, leagues, infos);
	}

	/// <summary>
	/// Pages through one category's active events and adds them to the caller's collections. Groups
	/// and subcategories are keyed by id, so a row seen again on another page or category
	/// overwrites the earlier one, while events are appended. Paging stops when the metadata lacks
	/// a total, when the last page is read, or after MaxEventPages pages: a total of 3 reads pages
	/// 0, 1 and 2.
	/// </summary>
	private async Task LoadCategoryAsync(string categoryId, List<Event> events, Dictionary<string, EventGroupSummaryWithDates> groups, Dictionary<string, SubcategorySummaryWithDates> subcategories, CancellationToken ct)
	{
		int page = 0;
		while (page < MaxEventPages)
		{
			var query = new List<(string, string)>
			{
				("categoryIds", categoryId),
				("active", "true"),
				("size", EventPageSize.ToString()),
				("page", page.ToString())
			};
			var response = await _rest.FetchEventsEnvelopeAsync(query, ct);
			if (!response.IsSuccess || response.Data == null)
			{
				throw new InvalidOperationException(response.Error ?? "Failed to load events");
			}
			if (response.Data.Events != null)
			{
				foreach (var summary in response.Data.Events)
				{
					if (summary.Id != null)
					{
						events.Add(summary);
					}
				}
			}
			if (response.Data.EventGroups != null)
			{
				foreach (var group in response.Data.EventGroups)
				{
					if (group.Id != null)
					{
						groups[group.Id] = group;
					}
				}
			}
			if (response.Data.Subcategories != null)
			{
				foreach (var subcategory in response.Data.Subcategories)
				{
					if (subcategory.Id != null)
					{
						subcategories[subcategory.Id] = subcategory;
					}
				}
			}
			if (response.Data.Meta?.Page?.TotalPages is not { } total)
			{
				break;
			}
			if (page + 1 >= total)
			{
				break;
			}
			page++;
		}
	}

	public event Action<StockPriceUpdate>? PriceUpdated;
	public event Action<StockOrderUpdate>? OrderUpdated;
	public event Action<StockLink>? LinkChanged;

	public StockType Type => StockType.BetDex;

	/// <summary>
	/// No order capability is reported for any value.
	/// </summary>
	public bool Supports(StockOrderCapability capability)
	{
		return false;
	}

	/// <summary>
	/// Only balances, prices, orders and games are supported; every other capability reports false.
	/// </summary>
	public bool Supports(StockCapability capability)
	{
		return capability switch
		{
			StockCapability.Balances => true,
			StockCapability.Prices => true,
			StockCapability.Orders => true,
			StockCapability.Games => true,
			_ => false
		};
	}

	/// <summary>
	/// The explicit interface events forward to the public events, so a handler attached through
	/// IStock or through this class lands in the same invocation list.
	/// </summary>
	event Action<StockPriceUpdate> IStock.PriceUpdated
	{
		add
		{
			PriceUpdated += value;
		}
		remove
		{
			PriceUpdated -= value;
		}
	}

	event Action<StockOrderUpdate> IStock.OrderUpdated
	{
		add
		{
			OrderUpdated += value;
		}
		remove
		{
			OrderUpdated -= value;
		}
	}

	/// <summary>
	/// Handlers attached through IStock are neither stored nor ever invoked; fills reach consumers
	/// only as the Trades list inside order updates.
	/// </summary>
	event Action<StockFillUpdate> IStock.FillUpdated
	{
		add
		{
		}
		remove
		{
		}
	}

	/// <summary>
	/// Starts Up before any socket status arrives and is changed only by OnSocketStatus.
	/// </summary>
	public StockLink Link { get; private set; } = StockLink.Up;

	/// <summary>
	/// Keyed by event id; a null value means the event is subscribed but no successful read has
	/// produced a state for it yet.
	/// </summary>
	private readonly ConcurrentDictionary<string, StockGameUpdate?> _games = new ConcurrentDictionary<string, StockGameUpdate?>(StringComparer.Ordinal);

	/// <summary>
	/// Filled by ToOrderUpdate and read by OnOrderUpdate to fill in the market, runner, side and
	/// placing time that stream messages lack.
	/// </summary>
	private readonly ConcurrentDictionary<string, BetDexOrderIdentity> _orderIdentities = new ConcurrentDictionary<string, BetDexOrderIdentity>(StringComparer.Ordinal);

	/// <summary>
	/// Lets only one caller at a time run the connect-and-subscribe sequence in EnsureStreamAsync.
	/// </summary>
	private readonly SemaphoreSlim _streamGate = new SemaphoreSlim(1, 1);

	// The watched events are read again on a fixed cadence from their open
	// markets.
	private int _gamesPolling;

	/// <summary>
	/// Pause between polling rounds; the poller waits this long before its first round too.
	/// </summary>
	private static readonly TimeSpan GameEvery = TimeSpan.FromSeconds(30);

	/// <summary>
	/// Canceled only by Dispose; its token is what every poller started by SubscribeGamesAsync runs
	/// under.
	/// </summary>
	private readonly CancellationTokenSource _gamesLife = new CancellationTokenSource();

	public event Action<StockGameUpdate>? GameUpdated;

	/// <summary>
	/// Empty ids are skipped. An id already watched only replays its last state; a new id is stored
	/// as null and read once at once, under the caller's token. A failed first read leaves the null
	/// entry, so the poller tries again, while a read that finds no open market removes the id.
	/// </summary>
	public async Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default)
	{
		foreach (var eventId in gameIds)
		{
			if (eventId.Length == 0)
			{
				continue;
			}
			if (_games.TryGetValue(eventId, out var known))
			{
				if (known != null)
				{
					// A consumer that attaches later is brought up to date with
					// what was read for the event, or it would wait a whole poll
					// for its first score.
					GameUpdated?.Invoke(known);
				}
				continue;
			}
			_games[eventId] = null;
			await ReadGameAsync(eventId, ct);
		}
		if (_games.IsEmpty)
		{
			return;
		}
		// One poller at a time; it stops when no game is left to watch.
		if (Interlocked.Exchange(ref _gamesPolling, 1) != 0)
		{
			return;
		}
		var life = _gamesLife.Token;
		// Its own task off the calling thread; the caller doesn't wait for the
		// polling.
		_ = Task.Run(() => PollGamesAsync(life));
	}

	/// <summary>
	/// Each round waits GameEvery and then reads every watched event in turn. The loop ends once
	/// every game has been removed or Dispose cancels the token; any other exception is logged and
	/// also ends polling. The finally block clears the flag so a later SubscribeGamesAsync can
	/// start a new poller.
	/// </summary>
	private async Task PollGamesAsync(CancellationToken ct)
	{
		try
		{
			while (!ct.IsCancellationRequested && !_games.IsEmpty)
			{
				await Task.Delay(GameEvery, ct);
				foreach (var eventId in _games.Keys)
				{
					await ReadGameAsync(eventId, ct);
				}
			}
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			Logger.LogError(ex, "[BDX][PollGames] BetDEX game polling stopped");
		}
		finally
		{
			Interlocked.Exchange(ref _gamesPolling, 0);
		}
	}

	/// <summary>
	/// Reads up to GameMarketsPage open markets of one event and turns them into a game update. A
	/// failed read is only logged, leaving the stored state as it was for the next round.
	/// </summary>
	private async Task ReadGameAsync(string eventId, CancellationToken ct)
	{
		var query = new List<(string, string)>
		{
			("eventIds", eventId),
			("statuses", Status.Open.ToString()),
			("size", GameMarketsPage.ToString())
		};
		var page = await _rest.FetchMarketsEnvelopeAsync(query, ct);
		if (!page.IsSuccess || page.Data == null)
		{
			Logger.LogWarning("[BDX][ReadGame] {Event} failed: {Error}", eventId, page.Error);
			return;
		}
		// Forgotten between reading and publishing, the game was unsubscribed
		// meanwhile, and its last state is not pushed as if it were still shown.
		if (!_games.TryGetValue(eventId, out var known))
		{
			return;
		}
		// A null update is taken as no open market left: the event stops being watched, and if it
		// had been shown and not already ended, one final ended update is raised; an event never
		// read before is dropped silently.
		var update = BetDexGames.ToUpdate(eventId, page.Data);
		if (update == null)
		{
			_games.TryRemove(eventId, out _);
			if (known != null && !known.HasEnded)
			{
				GameUpdated?.Invoke(BetDexGames.Ended(known));
				Logger.LogInformation("[BDX][ReadGame] {Event} has no open market, ended", eventId);
			}
			return;
		}
		// Logs only on the first read of an event or when its phase changes, so steady polling
		// does not log every round.
		if (known == null || known.Board?.Phase != update.Board?.Phase)
		{
			Logger.LogInformation("[BDX][ReadGame] {Event} tennis {Home} v {Away}, {Phase}", eventId, update.HomeTeam, update.AwayTeam, update.Board?.Phase);
		}
		_games[eventId] = update;
		GameUpdated?.Invoke(update);
	}

	// A single event, read through its markets.
	public async Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default)
	{
		// Only the envelope's event rows are used, so a single market is requested just to receive
		// the event along with it.
		var query = new List<(string, string)>
		{
			("eventIds", eventId),
			("size", 1.ToString())
		};
		var page = await _rest.FetchMarketsEnvelopeAsync(query, ct);
		if (!page.IsSuccess || page.Data == null)
		{
			throw new InvalidOperationException(page.Error ?? "Failed to load the event");
		}
		if (page.Data.Events == null)
		{
			return null;
		}
		foreach (var summary in page.Data.Events)
		{
			// Matches the event id exactly, case included, among the events the envelope carries.
			if (summary.Id == eventId)
			{
				return BetDexEvents.Of(summary, page.Data.EventGroups, page.Data.Subcategories);
			}
		}
		return null;
	}

	public async Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default)
	{
		// Events not of this adapter's own event type have no markets here and get an empty list.
		if (stockEvent is not BetDexEvent eventRef)
		{
			return Array.Empty<StockMarket>();
		}
		var markets = new List<StockMarket>();
		int page = 0;
		while (page < MaxEventPages)
		{
			var query = new List<(string, string)>
			{
				("eventIds", eventRef.Id),
				("statuses", Status.Open.ToString()),
				("size", EventPageSize.ToString()),
				("page", page.ToString())
			};
			var response = await _rest.FetchMarketsEnvelopeAsync(query, ct);
			if (!response.IsSuccess || response.Data == null)
			{
				throw new InvalidOperationException(response.Error ?? "Failed to load markets");
			}
			// Outcomes are indexed per page by id, so each market's runners follow the order of
			// its own outcome id list, and ids not present on that page are dropped.
			var outcomes = new Dictionary<string, MarketOutcomeSummary>(StringComparer.Ordinal);
			if (response.Data.MarketOutcomes != null)
			{
				foreach (var outcome in response.Data.MarketOutcomes)
				{
					if (outcome.Id is { } id && id.Length > 0)
					{
						outcomes[outcome.Id] = outcome;
					}
				}
			}
			if (response.Data.Markets != null)
			{
				foreach (var market in response.Data.Markets)
				{
					if (market.Id is not { } marketId || marketId.Length <= 0)
					{
						continue;
					}
					var selections = new List<MarketOutcomeSummary>();
					if (market.MarketOutcomes?.Ids is { } refs)
					{
						foreach (var id in refs)
						{
							if (outcomes.TryGetValue(id, out var outcome))
							{
								selections.Add(outcome);
							}
						}
					}
					markets.Add(ToStockMarket(marketId, market, selections, eventRef));
				}
			}
			// Same paging rule as LoadCategoryAsync: stop without a total, at the last page, or
			// after MaxEventPages pages.
			if (response.Data.Meta?.Page?.TotalPages is not { } total)
			{
				break;
			}
			if (page + 1 >= total)
			{
				break;
			}
			page++;
		}
		return markets;
	}

	// A single market of the given event.
	public async Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default)
	{
		if (stockEvent is not BetDexEvent eventRef)
		{
			return null;
		}
		// The market is fetched by id alone and the given event is attached to it as passed; the
		// market's own event is not compared with it.
		var response = await _rest.FetchMarketEnvelopeAsync(marketId, ct);
		if (!response.IsSuccess || response.Data?.Markets == null || response.Data.Markets.Count <= 0 || response.Data.Markets[0].Id is not { Length: > 0 } foundId)
		{
			return null;
		}
		// Every outcome in the envelope with a non-empty id becomes a runner, in the envelope's
		// order.
		var selections = new List<MarketOutcomeSummary>();
		if (response.Data.MarketOutcomes != null)
		{
			foreach (var outcome in response.Data.MarketOutcomes)
			{
				if (outcome.Id is { } id && id.Length > 0)
				{
					selections.Add(outcome);
				}
			}
		}
		return ToStockMarket(foundId, response.Data.Markets[0], selections, eventRef);
	}

	// The event a market belongs to, read through the market. An unreadable
	// market is unknown.
	public async Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default)
	{
		var response = await _rest.FetchMarketEnvelopeAsync(marketId, ct);
		// The first market's first event id is looked up among the envelope's events; any missing
		// piece yields null.
		if (response.IsSuccess && response.Data?.Markets is { Count: > 0 }
			&& response.Data.Markets[0].Event?.Ids?.FirstOrDefault() is { } eventId && eventId.Length > 0)
		{
			foreach (var summary in response.Data.Events ?? new List<EventSummary>())
			{
				if (summary.Id == eventId)
				{
					return BetDexEvents.Of(summary, response.Data.EventGroups, response.Data.Subcategories);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Any status other than Open is Closed even if the market is also suspended; only an Open
	/// market marked suspended becomes Suspended. A runner's sort priority is its outcome ordering
	/// or, when that is missing, its position in the list: orderings of null and 5 give priorities
	/// 0 and 5. Outcomes without an id are skipped but still count toward the positions.
	/// </summary>
	private static BetDexMarket ToStockMarket(string marketId, Market payload, IReadOnlyList<MarketOutcomeSummary> outcomes, BetDexEvent stockEvent)
	{
		var state = StockMarketState.Open;
		if (payload.Status != Status.Open)
		{
			state = StockMarketState.Closed;
		}
		else if (payload.Suspended == true)
		{
			state = StockMarketState.Suspended;
		}
		var market = new BetDexMarket(stockEvent)
		{
			Id = marketId,
			Name = payload.Name,
			State = state,
			InPlay = payload.InPlayStatus == InPlayStatus.InPlay,
			BetDelay = payload.InPlayDelay
		};
		var runners = new List<StockRunner>();
		for (int i = 0; i < outcomes.Count; i++)
		{
			if (outcomes[i].Id is { } outcomeId && outcomeId.Length > 0)
			{
				runners.Add(new BetDexRunner(market)
				{
					Id = outcomeId,
					Title = outcomes[i].Title,
					SortPriority = outcomes[i].Ordering ?? i
				});
			}
		}
		market.AddRunners(runners);
		return market;
	}

	public async Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
	{
		// CancelUnmatched cancels what does not match at once; otherwise the remainder is kept.
		var behavior = request.CancelUnmatched
			? MatchBehavior.CancelUnmatched
			: MatchBehavior.RetainUnmatched;
		var body = new CreateOrderRequest
		{
			WalletId = _walletId,
			MarketId = runner.Market.Id,
			RunnerId = runner.Id,
			Side = BetDexSides.ToApiSide(request.Side),
			Price = request.Price,
			Stake = request.Size,
			KeepWhenInPlay = request.KeepInPlay,
			MatchBehavior = behavior,
			Reference = request.CustomOrderId
		};
		// A failed or empty create answer is mapped from its error code rather than thrown.
		var response = await _rest.CreateOrderAsync(body, ct);
		if (!response.IsSuccess || response.Data == null)
		{
			return BetDexOrderResults.Unanswered(response.ErrorCode);
		}
		// An order matched at once carries its trades, so it never reads matched without its fill.
		var update = ToOrderUpdate(response.Data, await OrderTradesAsync(response.Data, ct));
		// A created order missing an id, market, runner or creation time cannot be described, so
		// it is reported as an unknown rejection.
		if (update == null)
		{
			return new StockOrderResult { Reason = StockRejectReason.Unknown };
		}
		return new StockOrderResult { Order = update };
	}

	/// <summary>
	/// A successful cancel returns an empty result carrying no order; the order's new state is not
	/// read here.
	/// </summary>
	public async Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default)
	{
		var response = await _rest.CancelOrderAsync(orderId, ct);
		if (!response.IsSuccess)
		{
			return BetDexOrderResults.Unanswered(response.ErrorCode);
		}
		return new StockOrderResult();
	}

	/// <summary>
	/// Returns the order without its trades; null when the read fails or the order lacks a required
	/// field. Reading it also records its identity for later stream messages.
	/// </summary>
	public async Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default)
	{
		var response = await _rest.FetchOrderAsync(orderId, ct);
		if (!response.IsSuccess || response.Data == null)
		{
			return null;
		}
		return ToOrderUpdate(response.Data, Array.Empty<StockTradeUpdate>());
	}

	/// <summary>
	/// Open means pending, unmatched or partially matched, sent as repeated status parameters.
	/// Trades are not read, and orders missing a required field are dropped.
	/// </summary>
	public async Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default)
	{
		var filters = new List<(string, string)>
		{
			("statuses", OrderStatus.Pending.ToString()),
			("statuses", OrderStatus.Unmatched.ToString()),
			("statuses", OrderStatus.PartiallyMatched.ToString())
		};
		var orders = await OrdersAsync(filters, ct);
		var result = new List<StockOrderUpdate>();
		foreach (var order in orders)
		{
			var update = ToOrderUpdate(order, Array.Empty<StockTradeUpdate>());
			if (update != null)
			{
				result.Add(update);
			}
		}
		return result;
	}

	/// <summary>
	/// Orders are also kept only when their first market id equals the requested one. Trades are
	/// then read one order after another, costing one extra request for each order with a matched
	/// amount.
	/// </summary>
	public async Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default)
	{
		var filters = new List<(string, string)>
		{
			("marketIds", marketId)
		};
		var orders = await OrdersAsync(filters, ct);
		var result = new List<StockOrderUpdate>();
		foreach (var order in orders)
		{
			if (order.Market?.Ids?.FirstOrDefault() != marketId)
			{
				continue;
			}
			var trades = await OrderTradesAsync(order, ct);
			var update = ToOrderUpdate(order, trades);
			if (update != null)
			{
				result.Add(update);
			}
		}
		return result;
	}

	private async Task<List<StockTradeUpdate>> OrderTradesAsync(Order order, CancellationToken ct)
	{
		var result = new List<StockTradeUpdate>();
		// Matched stake is stake minus unmatched minus voided: a stake of 10 with 4 unmatched and
		// 1 voided gives 5, so trades are read; 10 with 10 unmatched gives 0 and no request is
		// made.
		var matched = order.Stake.GetValueOrDefault() - order.StakeUnmatched.GetValueOrDefault() - order.StakeVoided.GetValueOrDefault();
		if (matched <= 0m)
		{
			return result;
		}
		var response = await _rest.FetchOrderTradesAsync(order.Id, ct);
		if (!response.IsSuccess)
		{
			// A failed trade read throws instead of returning the order with no fills.
			throw new InvalidOperationException(response.Error ?? "Failed to load the order's trades");
		}
		if (response.Data == null)
		{
			return result;
		}
		foreach (var trade in response.Data)
		{
			// Trade legs that cannot be converted are skipped.
			if (trade.ToTradeUpdate() is { } update)
			{
				result.Add(update);
			}
		}
		return result;
	}

	/// <summary>
	/// Every query is limited to this wallet, then carries the caller's filters, the page size and
	/// the page number. Orders without an id are dropped, and paging follows the same stop rules as
	/// the other readers.
	/// </summary>
	private async Task<List<Order>> OrdersAsync(List<(string, string)> filters, CancellationToken ct)
	{
		var result = new List<Order>();
		int page = 0;
		while (page < MaxEventPages)
		{
			var query = new List<(string, string)>
			{
				("walletIds", _walletId)
			};
			query.AddRange(filters);
			query.Add(("size", Math.Clamp(OwnPageSize, 1, 200).ToString()));
			query.Add(("page", page.ToString()));
			var response = await _rest.FetchOrdersEnvelopeAsync(query, ct);
			if (!response.IsSuccess || response.Data == null)
			{
				throw new InvalidOperationException(response.Error ?? "Failed to load orders");
			}
			var orders = response.Data.Orders;
			if (orders != null)
			{
				foreach (var order in orders)
				{
					if (order.Id != null)
					{
						result.Add(order);
					}
				}
			}
			if (response.Data.Meta?.Page?.TotalPages is not { } total)
			{
				break;
			}
			if (page + 1 >= total)
			{
				break;
			}
			page++;
		}
		return result;
	}

	private StockOrderUpdate? ToOrderUpdate(Order o, IReadOnlyList<StockTradeUpdate> trades)
	{
		// Returns null when the id, first market id, runner or creation time is missing; in that
		// case no identity is recorded either.
		var orderId = o.Id;
		if (orderId is null || orderId.Length == 0)
		{
			return null;
		}
		var marketId = o.Market?.Ids?.FirstOrDefault();
		if (marketId is null)
		{
			return null;
		}
		var runnerId = o.RunnerId;
		if (runnerId is null || runnerId.Length == 0)
		{
			return null;
		}
		if (o.CreatedAt is not { } createdAt)
		{
			return null;
		}
		var side = BetDexSides.ToStockSide(o.Side);
		var placedAt = createdAt.ToUnixTimeMilliseconds();
		// The identity is remembered: the stream's order updates carry no
		// market, runner or side.
		_orderIdentities[orderId] = new BetDexOrderIdentity(marketId, runnerId, side, placedAt);
		// Missing price, stake or unmatched stake become 0 in the update.
		return new StockOrderUpdate
		{
			OrderId = orderId,
			CustomOrderId = o.Reference,
			MarketId = marketId,
			RunnerId = runnerId,
			Side = side,
			Status = BetDexOrderStatuses.ToStockStatus(o.Status),
			Price = o.Price ?? 0m,
			Size = o.Stake ?? 0m,
			PlacedAt = placedAt,
			SizeRemaining = o.StakeUnmatched ?? 0m,
			Trades = trades
		};
	}

	/// <summary>
	/// Drops messages without an order id or for another wallet, the wallet compared without case,
	/// then converts the message's trade legs. A known identity lets the update be published at
	/// once; status comes from the stream mapping, and missing price or sizes become 0.
	/// </summary>
	private void OnOrderUpdate(OrderUpdateMessage m)
	{
		if (m.OrderId is null)
		{
			return;
		}
		if (!string.Equals(m.WalletId, _walletId, StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		var trades = new List<StockTradeUpdate>();
		if (m.Trades is not null)
		{
			foreach (var leg in m.Trades)
			{
				if (leg.ToTradeUpdate() is { } trade)
				{
					trades.Add(trade);
				}
			}
		}
		if (!_orderIdentities.TryGetValue(m.OrderId, out var identity))
		{
			// An order of the wallet this stock did not place nor read: an
			// unlinkable update would come out empty on the other side, so it
			// is read, with what the stream carried.
			_ = PublishUnknownOrderAsync(m.OrderId, trades);
			return;
		}
		OrderUpdated?.Invoke(new StockOrderUpdate
		{
			OrderId = m.OrderId,
			CustomOrderId = m.Reference,
			MarketId = identity.MarketId,
			RunnerId = identity.RunnerId,
			Side = identity.Side,
			Status = BetDexOrderStatuses.FromStream(m.Status),
			Price = m.Price ?? 0m,
			Size = m.Stake ?? 0m,
			PlacedAt = identity.PlacedAt,
			SizeRemaining = m.StakeUnmatched ?? 0m,
			Trades = trades
		});
	}

	/// <summary>
	/// Reads the order through REST and publishes it with the trades the stream carried. Going
	/// through ToOrderUpdate records the identity, so the order's later messages take the direct
	/// path in OnOrderUpdate. Every failure is logged and none is thrown, since the caller discards
	/// the task.
	/// </summary>
	private async Task PublishUnknownOrderAsync(string orderId, IReadOnlyList<StockTradeUpdate> trades)
	{
		try
		{
			var response = await _rest.FetchOrderAsync(orderId).ConfigureAwait(false);
			if (!response.IsSuccess || response.Data is not { } order || ToOrderUpdate(order, trades) is not { } update)
			{
				Logger.LogWarning("[BD][PublishUnknownOrderAsync] Order {Order} from the stream could not be read: {Error}", orderId, response.Error);
				return;
			}
			OrderUpdated?.Invoke(update);
		}
		catch (Exception ex)
		{
			Logger.LogWarning(ex, "[BD][PublishUnknownOrderAsync] Order {Order} from the stream could not be read", orderId);
		}
	}

	public async Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default)
	{
		// A failed position read throws, unlike the balance read.
		var response = await _rest.FetchAllPositionsAsync(_walletId, ct);
		if (!response.IsSuccess)
		{
			throw new InvalidOperationException(response.Error ?? "Failed to load positions");
		}
		var tasks = new List<Task<List<StockPosition>>>();
		if (response.Data != null)
		{
			foreach (var position in response.Data)
			{
				var id = position.Market?.Ids?.FirstOrDefault();
				if (id == null)
				{
					continue;
				}
				// Positions whose exposures hold nothing, or whose market id is missing, are
				// skipped before any market is read.
				var amounts = BetDexExposures.Read(position.Exposures);
				if (!BetDexExposures.AnyHeld(amounts))
				{
					continue;
				}
				// One market read per held position is started at once, with no limit on how many
				// run together; results are flattened in the order the positions came.
				tasks.Add(PositionAsync(id, amounts, ct));
			}
		}
		var result = new List<StockPosition>();
		foreach (var set in await Task.WhenAll(tasks))
		{
			result.AddRange(set);
		}
		return result;
	}

	// BetDEX settles a market itself; there is no redemption step.
	public Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default)
	{
		// Always answers that the position is kept, with no transaction attached.
		return Task.FromResult(StockRedeem.Of(StockRedeemStatus.Kept, null));
	}

	// One position per runner the wallet holds an exposure on, dropped when
	// that is nothing.
	private async Task<List<StockPosition>> PositionAsync(string marketId, Dictionary<string, decimal> amounts, CancellationToken ct)
	{
		var result = new List<StockPosition>();
		var response = await _rest.FetchMarketEnvelopeAsync(marketId, ct);
		// A failed read or a market list that is empty gives no positions for this market.
		var markets = response.IsSuccess ? response.Data?.Markets : null;
		if (markets is not { Count: > 0 })
		{
			return result;
		}
		var market = markets[0];
		var evt = FirstOrNull(response.Data!.Events);
		var outcomes = new List<MarketOutcomeSummary>();
		if (response.Data.MarketOutcomes != null)
		{
			foreach (var outcome in response.Data.MarketOutcomes)
			{
				if (outcome.Id != null)
				{
					outcomes.Add(outcome);
				}
			}
		}
		// Outcomes are ordered by their ordering value, with missing values last.
		outcomes.Sort((a, b) => (a.Ordering ?? int.MaxValue).CompareTo(b.Ordering ?? int.MaxValue));
		// Each position carries the market's exposure on every runner, and the market's sport.
		var exposures = outcomes.Select(o => new BetDexExposure(o.Id!, o.Title ?? o.Id!, amounts.GetValueOrDefault(o.Id!))).ToList();
		var sport = FirstOrNull(response.Data.Subcategories);
		foreach (var outcome in outcomes)
		{
			// Only runners with a positive exposure become positions: amounts of 10 on one runner
			// and -10 on the other give one position, though both figures appear in its Exposures
			// list.
			if (amounts.GetValueOrDefault(outcome.Id) <= 0m)
			{
				continue;
			}
			// Settled comes from the market status, and EndAt is taken from the event's expected
			// start time.
			result.Add(new BetDexPosition
			{
				Exposures = exposures,
				SportId = sport?.Id,
				SportName = sport?.Name,
				MarketId = marketId,
				RunnerId = outcome.Id!,
				MarketName = market.Name,
				EventName = evt?.Name,
				OutcomeTitle = outcome.Title ?? outcome.Id!,
				IsSettled = market.Status == Status.Settled,
				EndAt = evt?.ExpectedStartTime?.ToUnixTimeMilliseconds()
			});
		}
		return result;
	}

	/// <summary>
	/// Returns the first element, or null for a missing or empty list.
	/// </summary>
	private static T? FirstOrNull<T>(List<T>? items) where T : class
	{
		if (items == null || items.Count == 0)
		{
			return null;
		}
		return items[0];
	}

	public async Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default)
	{
		// Only the first entry's price list forms the ladder; any failure, empty answer or missing
		// list gives null.
		var response = await _rest.FetchLadderAsync(marketId, ct);
		List<decimal> prices;
		if (response.IsSuccess && response.Data is { Count: > 0 } payload && payload[0]?.Prices is { } rungs)
		{
			prices = rungs;
		}
		else
		{
			return null;
		}
		return new StockLadder(marketId, prices);
	}

	// The amount matched at each rung of a market, never the open interest:
	// the largest matched figure seen for a rung is kept.
	public async Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default)
	{
		// Only the first book of the answer is used; anything else gives an empty list.
		var response = await _rest.FetchMarketPricesAsync(marketId, ct);
		if (!response.IsSuccess || response.Data is not { Count: > 0 } books || books[0] is not { } book)
		{
			return Array.Empty<StockTradedLevel>();
		}
		var result = new List<StockTradedLevel>();
		foreach (var rung in MatchedByRung(book))
		{
			var (runnerId, price) = rung.Key;
			result.Add(new StockTradedLevel
			{
				RunnerId = runnerId,
				Price = price,
				Size = rung.Value
			});
		}
		return result;
	}

	// The market-wide total of the matched amounts: the market liquidities' own
	// `traded` figure, and the per-rung matched figures summed when the total
	// is missing. A few markets read at a time.
	public async Task<IReadOnlyDictionary<string, decimal>> GetMarketVolumesAsync(IReadOnlyList<string> marketIds, CancellationToken ct = default)
	{
		var volumes = new Dictionary<string, decimal>(StringComparer.Ordinal);
		// At most VolumeReads price reads run together, and duplicate ids are read once. A failed
		// market is missing from the result rather than reported as 0. Without a traded total the
		// per-rung maxima are summed: rungs of 30 and 20 give 50.
		using var gate = new SemaphoreSlim(VolumeReads);
		var readings = await Task.WhenAll(marketIds.Distinct(StringComparer.Ordinal).Select<string, Task<(string id, decimal? volume)>>(async id =>
		{
			await gate.WaitAsync(ct);
			try
			{
				var response = await _rest.FetchMarketPricesAsync(id, ct);
				if (response.IsSuccess && response.Data is { Count: > 0 } books && books[0] is { } book)
				{
					return (id, book.Traded ?? MatchedByRung(book).Values.Sum());
				}
				Logger.LogWarning("BetDex volume read failed for {Market}: {Error}", id, response.Error);
				return (id, null);
			}
			finally
			{
				gate.Release();
			}
		}).ToList());
		foreach (var (marketId, volume) in readings)
		{
			if (volume is { } total)
			{
				volumes[marketId] = total;
			}
		}
		return volumes;
	}

	/// <summary>
	/// Keys each rung by runner and price and keeps the largest positive matched figure seen for
	/// it, so two entries for the same runner at 2.0 with 30 and 12 matched give 30, not 42.
	/// Entries without a runner or price, and matched figures of zero or less, are ignored.
	/// </summary>
	private static Dictionary<(string idx, decimal p), decimal> MatchedByRung(MarketLiquidities book)
	{
		var rungs = new Dictionary<(string idx, decimal p), decimal>();
		foreach (var liquidity in book.Prices ?? new List<MarketLiquidity>())
		{
			if (liquidity.RunnerId is not { } runner || liquidity.Price is not { } rung)
			{
				continue;
			}
			if (liquidity.Matched is { } matched && matched > 0m)
			{
				var key = (runner, rung);
				rungs[key] = Math.Max(rungs.GetValueOrDefault(key), matched);
			}
		}
		return rungs;
	}

	public async Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default)
	{
		// Builds a full-book snapshot from the first book; levels without a runner are skipped and
		// missing price or amount become 0. The received time is the local moment of the read.
		var response = await _rest.FetchMarketPricesAsync(marketId, ct);
		List<MarketLiquidity> levels;
		if (response.IsSuccess && response.Data is { Count: > 0 } payload && payload[0]?.Prices is { } rungs)
		{
			levels = rungs;
		}
		else
		{
			return null;
		}
		List<StockPriceLevel> mapped = new List<StockPriceLevel>();
		foreach (var level in levels)
		{
			if (level.RunnerId == null)
			{
				continue;
			}
			mapped.Add(new StockPriceLevel
			{
				RunnerId = level.RunnerId,
				Side = BetDexSides.ToStockSide(level.Side),
				Price = level.Price ?? 0m,
				Size = level.Amount ?? 0m
			});
		}
		return new StockPriceUpdate
		{
			MarketId = marketId,
			ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
			IsSnapshot = true,
			Levels = mapped
		};
	}

	/// <summary>
	/// Status arrives as text and is compared against the enum names; states take the same
	/// precedence as in ToStockMarket, Closed before Suspended. The update goes out through
	/// PriceUpdated with a state and in-play flag but no levels.
	/// </summary>
	private void OnMarketStatus(MarketStatusUpdateMessage m)
	{
		if (m.MarketId == null)
		{
			return;
		}
		var state = StockMarketState.Open;
		if (m.Status != Status.Open.ToString())
		{
			state = StockMarketState.Closed;
		}
		else if (m.Suspended == true)
		{
			state = StockMarketState.Suspended;
		}
		var inPlay = m.InPlayStatus == InPlayStatus.InPlay.ToString();
		Logger.LogInformation("STATUS BetDex market {Market} status={Status} suspended={Suspended} inPlay={InPlayStatus} -> {State} inPlay={InPlay}", m.MarketId, m.Status, m.Suspended, m.InPlayStatus, state, inPlay);
		var update = new StockPriceUpdate
		{
			MarketId = m.MarketId,
			ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
			State = state,
			InPlay = inPlay
		};
		PriceUpdated?.Invoke(update);
	}

	/// <summary>
	/// Levels without a runner are skipped, and the size comes from the message's liquidity figure.
	/// Only an update type of "Snapshot", compared without case, is flagged as a snapshot; every
	/// other type is passed on as an incremental update.
	/// </summary>
	private void OnMarketPrice(MarketPriceUpdateMessage m)
	{
		if (m.MarketId == null)
		{
			return;
		}
		var levels = new List<StockPriceLevel>();
		if (m.Prices != null)
		{
			foreach (var level in m.Prices)
			{
				if (level.RunnerId != null)
				{
					levels.Add(new StockPriceLevel
					{
						RunnerId = level.RunnerId,
						Side = BetDexSides.FromStream(level.Side),
						Price = level.Price ?? 0m,
						Size = level.Liquidity ?? 0m
					});
				}
			}
		}
		var update = new StockPriceUpdate
		{
			MarketId = m.MarketId,
			ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
			IsSnapshot = string.Equals(m.UpdateType, "Snapshot", StringComparison.OrdinalIgnoreCase),
			Levels = levels
		};
		PriceUpdated?.Invoke(update);
	}

	/// <summary>
	/// Set by a successful LoginAsync; empty until then.
	/// </summary>
	public StockAccount Account { get; private set; }

	/// <summary>
	/// Null while no REST client is wired.
	/// </summary>
	public string? SessionRefreshToken => _rest?.RefreshToken;

	/// <summary>
	/// The REST client's refresh expiry in Unix milliseconds, or null without a client or expiry.
	/// </summary>
	public long? SessionRefreshExpiresAt
	{
		get
		{
			var value = _rest?.RefreshExpiresAt;
			if (value is not { } at)
			{
				return null;
			}
			return at.ToUnixTimeMilliseconds();
		}
	}

	public string WalletId => _walletId;

	/// <summary>
	/// Hands an existing token to the REST client; unlike LoginAsync it starts no session keeper.
	/// </summary>
	public void UseAccessToken(string token)
	{
		_rest.UseAccessToken(token);
	}

	/// <summary>
	/// Starts a session with the stored credentials and returns false when it fails or returns no
	/// access token.
	/// </summary>
	public async Task<bool> LoginAsync(CancellationToken ct = default)
	{
		var response = await _rest.StartSessionAsync(new CreateSessionRequest
		{
			AppId = _appId,
			ApiKey = _apiKey,
			WalletId = _walletId
		}, ct);
		if (!response.IsSuccess || response.Data?.AccessToken is not { Length: > 0 })
		{
			return false;
		}
		Account = new StockAccount { Address = _walletId, Kind = "Wallet" };
		// The token expires with the session unless kept, and a live session is
		// what lets the bot's orders through.
		_keepSession?.Cancel();
		_keepSession = new CancellationTokenSource();
		// The keeper runs without being awaited; canceling its source from the next login or
		// Dispose ends it.
		_ = KeepSessionAsync(_keepSession.Token);
		return true;
	}

	/// <summary>
	/// Sleeps until the REST client's renewal time, renews, and repeats for as long as a renewal
	/// time is set. A time already past renews at once; a failed renewal waits RenewRetry and tries
	/// again. Cancellation ends the loop quietly, and any other error is logged and ends it.
	/// </summary>
	private async Task KeepSessionAsync(CancellationToken ct)
	{
		try
		{
			while (_rest.RenewAt is { } renewAt)
			{
				var wait = renewAt - DateTimeOffset.UtcNow;
				if (wait > TimeSpan.Zero)
				{
					await Task.Delay(wait, ct);
				}
				if (!await _rest.RenewSessionAsync(ct))
				{
					await Task.Delay(RenewRetry, ct);
				}
			}
		}
		catch (OperationCanceledException)
		{
		}
		catch (Exception ex)
		{
			Logger.LogError(ex, "BetDEX session keeper stopped");
		}
	}

	public async Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
	{
		// The stream connects once; the markets are joined on it.
		if (!await EnsureStreamAsync(ct))
		{
			throw new InvalidOperationException("BetDEX stream did not connect.");
		}
		// An empty list only ensures the connection; otherwise prices and status are requested for
		// the same ids.
		if (marketIds.Count > 0)
		{
			_stream.SubscribeMarketPrices(marketIds.ToArray());
			_stream.SubscribeMarketStatus(marketIds.ToArray());
		}
	}

	/// <summary>
	/// Under the gate, a stream already opened returns true at once. A failed connect returns false
	/// and leaves the flag clear, so the next caller tries again. Order updates are subscribed only
	/// when an app id is set, wallet updates always. The token only bounds the wait for the gate.
	/// </summary>
	private async Task<bool> EnsureStreamAsync(CancellationToken ct)
	{
		await _streamGate.WaitAsync(ct);
		try
		{
			if (_streamOpen)
			{
				return true;
			}
			if (!await _stream.ConnectAsync())
			{
				return false;
			}
			if (_appId.Length > 0)
			{
				_stream.SubscribeOrders(_appId, _walletId);
			}
			_stream.SubscribeWallets(new[] { _walletId });
			_streamOpen = true;
			return true;
		}
		finally
		{
			_streamGate.Release();
		}
	}

	// The stream's own state is the stock's link: a dropped socket is the
	// venue down, and a rejoined one brings the feed back at once.
	private void OnSocketStatus(FastWebStatus status, string channel)
	{
		var previous = Link;
		StockLink now = StockLink.Down;
		if (status == FastWebStatus.Connected)
		{
			now = StockLink.Up;
		}
		else if (status == FastWebStatus.Connecting)
		{
			// A reconnect attempt (the socket connecting) only shows as Reconnecting when the link was down. From Up it
			// keeps Up, so no event is raised. Any status other than Connected or Connecting is
			// Down.
			now = previous == StockLink.Down ? StockLink.Reconnecting : previous;
		}
		// Unchanged states raise nothing. From Down, Connecting gives Reconnecting and then
		// Connected gives Up, raising LinkChanged twice.
		if (now == previous)
		{
			return;
		}
		Logger.LogInformation("LINK {Stock} {Channel} socket {Status}: {From} -> {To}", "BetDex", channel, status, previous, now);
		Link = now;
		LinkChanged?.Invoke(now);
	}

	// One winner market per tennis event not yet in play that starts within
	// the lead.
	public async Task<IReadOnlyList<StockMarket>> GetTennisMatchesAsync(TimeSpan lead, CancellationToken ct = default)
	{
		// The catalog is dropped first, so every call reads the events anew.
		InvalidateBrowse();
		var catalog = await CatalogAsync(ct);
		var sportNames = new Dictionary<string, string>(StringComparer.Ordinal);
		foreach (var sport in catalog.Sports)
		{
			sportNames[sport.Id] = sport.Name;
		}
		var until = DateTimeOffset.UtcNow + lead;
		var markets = new List<StockMarket>();
		var unmatched = new List<string>();
		int events = 0;
		foreach (var info in catalog.Events)
		{
			// Events already flagged in play or without a start are skipped, as are those starting
			// after the lead; events that started earlier but are not flagged in play are still
			// included.
			if (info.InPlay || info.StartAt is not { } when || when > until)
			{
				continue;
			}
			var sportId = LeagueOf(catalog, info)?.SportId;
			string? sportName = null;
			if (sportId != null)
			{
				sportNames.TryGetValue(sportId, out sportName);
			}
			if (!BetDexSports.IsTennis(sportId, sportName))
			{
				continue;
			}
			events++;
			var match = BetDexEvents.Of(info.Id, info.Name, info.StartAt, sportId, sportName);
			// Markets are read one event at a time.
			var catalogs = await GetEventMarketsAsync(match, ct);
			var winner = MatchWinner(info.Name, catalogs);
			if (winner != null)
			{
				markets.Add(winner);
			}
			else if (unmatched.Count < UnmatchedShown)
			{
				// Up to UnmatchedShown events without a winner market are listed in the log with
				// their market names.
				unmatched.Add(info.Name + " [" + string.Join(", ", catalogs.Select(m => m.Name)) + "]");
			}
		}
		Logger.LogInformation("[BDX][GetTennisMatches] {Count} matches of {Events} tennis events; without a winner market: {Unmatched}", markets.Count, events, unmatched.Count == 0 ? "none" : string.Join("; ", unmatched));
		return markets;
	}

	// One market read, through the event it belongs to.
	public async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
	{
		// Takes two reads: one to find the market's event, then the market itself.
		var e = await GetMarketEventAsync(marketId, ct);
		if (e is null)
		{
			return null;
		}
		return await GetMarketAsync(e, marketId, ct);
	}

	// The event's head to head market, its two runners named for its two
	// contestants.
	private static StockMarket? MatchWinner(string eventName, IReadOnlyList<StockMarket> markets)
	{
		StockMarket? inferred = null;
		foreach (var market in markets)
		{
			// Only open markets with exactly two runners are considered.
			if (market.Runners.Count != 2 || market.State != StockMarketState.Open)
			{
				continue;
			}
			// Names the Split helper gives a non-empty second part are skipped.
			if (market.Name is not { Length: > 0 } name || BetDexMarketLines.Split(name).Item2.Length > 0)
			{
				continue;
			}
			// A name matching one of WinnerNames without case wins at once. Otherwise the first
			// market whose two runner titles both appear in the event name is kept: runners
			// "Alpha" and "Beta" in "Alpha v Beta".
			foreach (var winner in WinnerNames)
			{
				if (string.Equals(name, winner, StringComparison.OrdinalIgnoreCase))
				{
					return market;
				}
			}
			if (inferred is null && market.Runners.All(r => r.Title is { Length: > 0 } title && eventName.Contains(title, StringComparison.OrdinalIgnoreCase)))
			{
				inferred = market;
			}
		}
		return inferred;
	}

	/// <summary>
	/// Page size for this wallet's order and trade reads.
	/// </summary>
	private const int OwnPageSize = 200;
	/// <summary>
	/// Most market price reads GetMarketVolumesAsync runs at the same time.
	/// </summary>
	private const int VolumeReads = 4;
	/// <summary>
	/// Most open markets read per game poll.
	/// </summary>
	private const int GameMarketsPage = 50;

	private CancellationTokenSource? _keepSession;

	/// <summary>
	/// Set and read under _streamGate in EnsureStreamAsync, and cleared by Dispose.
	/// </summary>
	private bool _streamOpen;

	private const int UnmatchedShown = 3;

	private static readonly string[] WinnerNames = new string[5] { "Match Odds", "Match Winner", "Match Result", "Moneyline", "Winner" };

	// The wallet's latest matched trades, newest first.
	public async Task<IReadOnlyList<StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default)
	{
		// Reads a single page, so the limit is clamped to 1..OwnPageSize: 500 asks for 200 and 0
		// asks for 1.
		var response = await _rest.FetchTradesEnvelopeAsync(new List<(string, string)>
		{
			("walletIds", _walletId),
			("size", Math.Clamp(limit, 1, OwnPageSize).ToString())
		}, ct);
		if (!response.IsSuccess || response.Data == null)
		{
			throw new InvalidOperationException(response.Error ?? "Failed to load trades");
		}
		// The enclosing events, categories and sports: a trade names its
		// market and order, never its sport, and the ledger cannot be grouped
		// by it otherwise.
		var sports = BetDexTradeSports.ByMarket(response.Data.Markets, response.Data.Events, response.Data.EventGroups, response.Data.Subcategories);
		var result = new List<StockTrade>();
		if (response.Data.Trades != null)
		{
			foreach (var trade in response.Data.Trades)
			{
				// Trades missing an id, market, order, runner or match time are skipped.
				if (trade.Id is null || trade.Market?.Ids?.FirstOrDefault() is not { } marketId
					|| trade.Order?.Ids?.FirstOrDefault() is not { } orderId
					|| trade.RunnerId is not { } runnerId
					|| trade.CreatedAt is not { } matchedAt)
				{
					continue;
				}
				// A market without a sport mapping gives null sport fields.
				var sport = sports.GetValueOrDefault(marketId);
				result.Add(new BetDexTrade
				{
					TradeId = trade.Id,
					ProfitLoss = trade.ProfitLoss,
					SportId = sport.Item1,
					SportName = sport.Item2,
					OrderId = orderId,
					MarketId = marketId,
					RunnerId = runnerId,
					Side = BetDexSides.ToStockSide(trade.Side),
					Price = trade.Price ?? 0m,
					Size = trade.Stake ?? 0m,
					MatchedAt = matchedAt
				});
			}
		}
		// Arguments are swapped in the comparison, which puts the newest trades first.
		result.Sort((a, b) => Nullable.Compare(b.MatchedAt, a.MatchedAt));
		return result;
	}

	/// <summary>
	/// Forwards to the base class's custom order id generator.
	/// </summary>
	string IStock.GetCustomOrderId() => GetCustomOrderId();
}
