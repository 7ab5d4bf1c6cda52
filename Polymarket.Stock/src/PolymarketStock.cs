/*
 * Publishes the account's pUSD balance to subscribers and keeps conditional-token allowances
 * refreshed, and it serves the discovery side: event pages, site categories and a tag-based browse
 * tree. A balance push can be triggered by the first subscribe, by each own order update or by a
 * periodic timer; one gate serialises these pushes, and a push is dropped when the balance has not
 * changed. Allowance refreshes are merged per token, so a burst of requests ends in one or two
 * calls. Browsing fetches one filtered event window per filter key and caches it. Each path below
 * the window narrows it by tag, and the groups offered at each depth come from the sports
 * registry, from related category tags or from the loose events' own tags.
 */
using Microsoft.Extensions.Logging;
using Polymarket.Net;
using Polymarket.Net.Api.Models;
using Polymarket.Stock.Account;
using Polymarket.Stock.Browse;
using Polymarket.Stock.Market;
using Polymarket.Stock.Stream;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;
using League = Polymarket.Stock.Browse.League;

namespace Polymarket.Stock;

public sealed partial class PolymarketStock : BetStock
{
    # region Balance

    /// <summary>
    /// A refresh loop waits this long before each refresh, so requests for one token that arrive
    /// during the wait become a single call.
    /// </summary>
    private const int AllowanceRefreshDelayMs = 1000;

    private CancellationTokenSource? _balanceWatch;

    /// <summary>
    /// Each token in _allowanceRefresh has one running loop, and its bool records whether another
    /// request came in since that loop started its last refresh. The first request adds the entry
    /// as false and starts the loop; later requests only set the flag to true. A null or empty
    /// token id is ignored.
    /// </summary>
    private void QueueAllowanceRefresh(string? marketId, string? tokenId)
    {
        if (string.IsNullOrEmpty(tokenId))
            return;
        lock (_allowanceLock)
        {
            if (_allowanceRefresh.ContainsKey(tokenId))
            { _allowanceRefresh[tokenId] = true; return; }
            _allowanceRefresh.Add(tokenId, false);
        }
        // This is v2 only when a market id is given and KnownClobMarket reports Version "v2"; an
        // unknown market counts as not v2.
        var v2 = marketId is not null && KnownClobMarket(marketId)?.Version == "v2";
        _ = RefreshAllowanceAsync(tokenId, v2);
    }

    /// <summary>
    /// The flag is cleared before the refresh, so a request that arrives during the call causes one
    /// more pass. For example, three requests during one refresh set the flag once and produce
    /// exactly one extra pass, after which the loop ends.
    /// </summary>
    private async Task RefreshAllowanceAsync(string tokenId, bool v2)
    {
        for (; ; )
        {
            await Task.Delay(AllowanceRefreshDelayMs);
            lock (_allowanceLock)
                _allowanceRefresh[tokenId] = false;
            // A failed refresh is only logged, and the flag check below still decides whether to
            // retry or stop.
            try
            {
                await _clob.RefreshConditionalAllowanceAsync(tokenId, _accountType, v2: v2);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "[PM][RefreshAllowance] {TokenId}: refresh failed",
                    tokenId);
            }
            lock (_allowanceLock)
            {
                // The entry is removed under the same lock that QueueAllowanceRefresh uses. A new
                // request therefore either finds the entry and sets the flag, so this loop
                // repeats, or finds no entry and starts a fresh loop.
                if (!_allowanceRefresh[tokenId])
                {
                    _allowanceRefresh.Remove(tokenId);
                    return;
                }
            }
        }
    }

    /// When the balance moved, with what it is now: an own order's
    /// update or the watch.
    public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;

    /// Carries the balance as its own fact: the order updates,
    /// a watch that asks.
    public async Task SubscribeBalancesAsync(
        CancellationToken ct = default)
    {
        // Later calls return at once while a watch exists; this file assigns the token source only
        // here.
        if (_balanceWatch is not null) return;
        _balanceWatch = new CancellationTokenSource();
        OrderUpdated += OnOwnOrderForBalance;
        Logger.LogInformation("BALANCE Polymarket subscribed: own order updates and a check every {Seconds}s",
            BalanceCheck.TotalSeconds);
        // force: true gives subscribers a first reading even when it equals the cached one.
        // Because this push is awaited, it finishes before the periodic watch starts.
        await PushBalancesAsync("subscribe", force: true, ct);
        _ = WatchBalancesAsync(_balanceWatch.Token);
    }

    /// <summary>
    /// Each own order update triggers a balance read, and PushBalancesAsync drops readings that
    /// have not changed.
    /// </summary>
    private void OnOwnOrderForBalance(StockOrderUpdate update) =>
        _ = PushBalancesAsync($"order {update.OrderId} {update.Status}",
            force: false, CancellationToken.None);

    /// <summary>
    /// The loop runs every BalanceCheck until the token is cancelled, and cancellation ends it
    /// quietly.
    /// </summary>
    private async Task WatchBalancesAsync(CancellationToken ct)
    {
        using var timer = new PeriodicTimer(BalanceCheck);
        try
        {
            while (await timer.WaitForNextTickAsync(ct))
                await PushBalancesAsync("timer", force: false, ct);
        }
        catch (OperationCanceledException) { }
    }

    private async Task PushBalancesAsync(
        string reason, bool force, CancellationToken ct)
    {
        // The gate serialises pushes from subscribe, order updates and the timer, so no two of
        // them compare or replace _lastBalances at the same time.
        await _balanceGate.WaitAsync(ct);
        try
        {
            var balances = await GetBalancesAsync(ct);
            // A non-forced reading equal to the last published one produces no log line and no
            // event.
            if (!force && _lastBalances.SameBalances(balances))
                return;
            Logger.LogInformation("BALANCE Polymarket read after {Reason}: {Balances}",
                reason, string.Join(", ", balances.Select(
                    b => $"{b.Currency} {b.Available}/{b.Total}")));
            _lastBalances = balances;
            BalancesUpdated?.Invoke(balances);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Read errors are logged and swallowed so that the order handler and the timer keep
            // running. Cancellation is not caught here and passes to the caller.
            Logger.LogError(ex, "BALANCE Polymarket read after {Reason} failed", reason);
        }
        finally { _balanceGate.Release(); }
    }

    /// The cash of the account the connect logged in. One currency:
    /// pUSD.
    public async Task<IReadOnlyList<StockBalance>> GetBalancesAsync(
        CancellationToken ct = default)
    {
        // A session without authentication yields an empty list instead of an error, and that
        // empty list is what a push then publishes.
        if (!_clob.IsAuthenticated)
        {
            Logger.LogInformation("Polymarket balances skipped: read-only session");
            return [];
        }
        var cash = await _clob.FetchCollateralBalanceAsync(_accountType, ct);
        if (cash is not { } balance)
        {
            Logger.LogWarning("Polymarket balances: no answer for {Wallet}",
                _funder ?? "-");
            return [];
        }
        // Available and Total both take the single collateral figure; nothing is held back as
        // reserved.
        return [new StockBalance
        {
            Currency = "pUSD",
            Available = balance,
            Total = balance
        }];
    }

    # endregion

    /// Discovery: the events, page by page.
    public async Task<StockEventPage> GetEventsAsync(
        StockMarketFilter filter,
        CancellationToken ct = default)
    {
        // The browse settings are fixed to 24h volume over all scopes and dates, and filter.Sort
        // is not consulted here.
        var browse = new PolyBrowse { Sort = PolySort.Volume24h, Scope = PolyScope.All, Dates = PolyDates.All };
        var events = await FetchEventsAsync(filter, "",
            browse, 0, ct);
        var stockEvents = new List<StockEvent>();
        foreach (var e in events)
        {
            if (string.IsNullOrEmpty(e.Id)) continue;
            var stockEvent = e.ToStockEvent();
            // When filter.To is set, an event with no start, or one starting at or after that
            // bound in Unix milliseconds, is dropped. For example, with To at 12:00 an event
            // starting at 11:59 is kept and one at 12:00 is not.
            if (filter.To is { } until
                && (stockEvent.StartAt is not { } at || at >= until.ToUnixTimeMilliseconds()))
                continue;
            stockEvents.Add(stockEvent);
        }
        // The page size is Limit clamped to 1..100, and the start comes from PageToken, or 0 when
        // the token is missing or not a number. The check uses the raw fetch count, so events
        // filtered out above do not hide a next page. For example, Limit 250 and token "200" give
        // size 100, and a full fetch gives "300".
        var size = Math.Clamp(filter.Limit, 1, SeriesPageSize);
        var start = int.TryParse(filter.PageToken, out var here)
            ? here : 0;
        string? next = null;
        // A full page may have a next one.
        if (events.Count == size)
            next = (start + size).ToString();
        return new StockEventPage
        {
            Events = stockEvents,
            NextPageToken = next,
        };
    }

    /// Discovery lists, live from the site
    internal const char PathSeparator = '|';
    /// <summary>
    /// This step stands for the events that no group at that depth covers, and NarrowAsync resolves
    /// it with Uncovered.
    /// </summary>
    private const string UngroupedStep = "!";
    private const string UngroupedLabel = "Ungrouped";
    private const int MaxGroupDepth = 3;
    private const int MinGroups = 2;
    private const int TailShareToMine = 30;  // % - mine when the loose head outweighs its groups
    private const int MinMinedEvents = 3;    // a universal tag on fewer events is noise
    private const int MaxMinedGroups = 12;   // page size: past this, drill the big group
    /// <summary>
    /// A mined tag may cover at most this share of the loose events; with 10 loose events the limit
    /// is 6.
    /// </summary>
    private const double UniversalTagShare = 0.6;

    /// Every browse asks the hierarchy first: one window per filter
    /// serves every depth below it; a new filter (scope, sort, refresh)
    /// buys a new one.
    private (string Key, List<GammaEvent> Events)? _window;
    /// <summary>
    /// This holds the sports tag ids and the leagues keyed by tag id. While it is unset,
    /// CountryOfEvent falls back to the home team and LeagueOf returns null.
    /// </summary>
    private (HashSet<string> Sports, Dictionary<string, League> Leagues)? _registry;
    private const string SportsTagId = "1";
    private const int MinLeaguesPerSport = 3;
    private HashSet<string>? _navTagIds;

    private const char EventIdSeparator = ',';
    private PolymarketGammaClient _gamma = null!;
    private PolymarketClobClient _clob = null!;
    private PolymarketDataClient _data = null!;
    private PolymarketRelayerClient _relayer = null!;
    private string? _privateKey;
    private string? _funder;
    private string? _sessionSigner;
    private bool _isSessionLogin;
    /// <summary>The builder code (bytes32 hex) given at build time as PolymarketBuilderCode; the zero code while none is.</summary>
    private static readonly string OurBuilderCode = typeof(PolymarketStock).Assembly
        .GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false).OfType<System.Reflection.AssemblyMetadataAttribute>()
        .FirstOrDefault(a => a.Key == "PolymarketBuilderCode")?.Value is { Length: > 0 } code ? code : "0x" + new string('0', 64);

    /// The live source.
    public const string SportsStreamUri =
        "wss://sports-api.polymarket.com/ws";
    private PolymarketSportsStreamClient _sportsStream = null!;

    private const int SeriesPageSize = 100;
    private const int SeriesPages = 10;
    private const long SeriesHorizon = 86_400_000L;
    private const string TennisTag = "tennis";

    public const string MarketStreamUri =
        "wss://ws-subscriptions-clob.polymarket.com/ws/market";
    private PolymarketStreamClient _stream = null!;
    private string? _relayerApiKey;

    private const int TradedScanLimit = 5000;
    public const string SessionAppId = "session";
    private const string MoneylineType = "moneyline";

    public const string UserStreamUri =
        "wss://ws-subscriptions-clob.polymarket.com/ws/user";
    private PolymarketUserStreamClient _userStream = null!;

    public async Task<IReadOnlyList<PolyCategory>> GetCategoriesAsync(
        CancellationToken ct = default)
    {
        // Every tag fetch starts before any is awaited, so they run at once, and the results are
        // still read in SiteNav order.
        var requests = SiteNav
            .Select(slug => _gamma.FetchTagBySlugAsync(slug, ct))
            .ToList();
        var live = new List<PolyCategory>();
        var refused = false;
        string? refusal = null;
        foreach (var request in requests)
        {
            var response = await request;
            if (response.IsSuccess
                && response.Data is { Id: not null, Slug: not null } tag)
            {
                live.Add(new PolyCategory(tag.Id, tag.Slug, tag.Label ?? tag.Slug));
                continue;
            }
            // A successful answer that lacks an id or slug is skipped without counting as a
            // refusal. The method throws only when nothing loaded and at least one request failed,
            // and it uses the first error it saw.
            if (!response.IsSuccess)
            {
                refused = true;
                refusal ??= response.Error;
            }
        }
        if (live.Count == 0 && refused)
            throw new InvalidOperationException(refusal ?? "Failed to load categories");
        return live;
    }

    /// <summary>
    /// StockNodeSort.Volume maps to volume order, and every other sort maps to start order.
    /// </summary>
    public Task<StockNodePage> GetNodesAsync(
        StockMarketFilter filter,
        CancellationToken ct = default) =>
        GetNodesAsync(filter, new PolyBrowse
        {
            Sort = filter.Sort == StockNodeSort.Volume
                ? PolySort.Volume
                : PolySort.Start,
            Scope = PolyScope.All,
            Dates = PolyDates.All
        }, ct);

    private string? CountryOfEvent(GammaEvent e)
    {
        // The first tag that maps to a league with a country decides the result; otherwise the
        // home team's country is used.
        if (_registry is { } reg)
            foreach (var tag in e.Tags ?? Enumerable.Empty<GammaTag>())
                if (tag.Id != null && reg.Leagues.TryGetValue(tag.Id, out var league)
                    && league.Country is { } country)
                    return country;
        return e.Teams.Home()?.Country();
    }

    private League? LeagueOf(string tagId) =>
        _registry is { } reg && reg.Leagues.TryGetValue(tagId, out var league)
            ? league : null;

    /// <summary>
    /// Clearing the window makes the next WindowAsync fetch again even when the key is the same.
    /// </summary>
    public void InvalidateBrowse() => _window = null;

    private async Task<List<GammaEvent>> WindowAsync(
        string slug,
        StockMarketFilter filter,
        PolyBrowse browse,
        CancellationToken ct)
    {
        // The key omits the filter's other fields, such as Limit or To, so calls that differ only
        // in those reuse the cached list. Only one window is kept at a time, and a new key
        // replaces it.
        var key = string.Join(PathSeparator, slug, browse.Sort, browse.Scope,
            browse.Dates, browse.Pages, filter.IncludeClosed);
        if (_window is { } cached && cached.Key == key)
            return cached.Events;

        var fetched = await FetchEventsAsync(filter, slug, browse, 0, ct);
        // The scan runs only when the first fetch returned events.
        var events = fetched.Count == 0
            ? fetched
            : await ScanEventsAsync(filter, slug, browse, fetched, ct);
        // Finished events are always removed. Live keeps only events that are live now, a date
        // window also drops events with no start, and any choice other than All sorts by start
        // with missing starts last.
        events = events.Where(e => !e.IsFinished()).ToList();
        if (browse.Dates == PolyDates.Live)
            events = events.Where(e => e.IsLive()).ToList();
        if (PolyDateWindows.LocalFrom(browse.Dates) is { } from)
            events = events
                .Where(e => e.EventStart() is { } begins && begins >= from)
                .ToList();
        if (browse.Dates != PolyDates.All)
            events = events
                .OrderBy(e => e.EventStart() ?? DateTimeOffset.MaxValue)
                .ToList();
        _window = (key, events);
        return events;
    }

    private async Task<List<GammaEvent>> NarrowAsync(
        List<GammaEvent> window, string[] steps, CancellationToken ct)
    {
        // steps[0] is the root slug and is skipped. For example, ["sports", "X", "!"] first keeps
        // the events tagged X, then keeps those outside every group of sports/X.
        var subset = window;
        for (var i = 1; i < steps.Length; i++)
        {
            if (steps[i] == UngroupedStep)
            {
                var groups = await GroupsAsync(subset, steps[..i], ct);
                subset = subset.Uncovered(groups);
            }
            else
            {
                var tag = steps[i];
                subset = subset
                    .Where(e => e.Tags?.Any(t => t.Id == tag) == true)
                    .ToList();
            }
        }
        return subset;
    }

    private async Task<List<(string Id, string Label, int Count)>> GroupsAsync(
        List<GammaEvent> subset, string[] steps, CancellationToken ct)
    {
        if (subset.Count == 0)
            return [];
        // Tags already on the path are left out of the counts, so a group never repeats one of its
        // ancestors.
        var used = steps.Skip(1).ToHashSet(StringComparer.Ordinal);
        var counts = subset.TagCounts(used);
        List<(string Id, string Label, int Count)> groups;
        if (steps[0] == "sports")
            groups = await RegistryGroupsAsync(steps, counts, ct);
        else
        {
            // Related category tags are used only at the first depth; deeper levels start from an
            // empty related list.
            var related = steps.Length == 1
                ? await CategoryGroupsAsync(steps[0], ct)
                : new List<string>();
            groups = PolyGroups.Related(related, counts);
        }

        // Mine the loose events' own tags when too many fall outside
        // the groups.
        var loose = subset.Uncovered(groups);
        // The share is compared in integers to avoid division. For example, 30 loose events out of
        // 100 gives 3000 >= 3000, so mining runs.
        if (loose.Count * 100 >= TailShareToMine * subset.Count)
        {
            var nav = await NavTagIdsAsync(ct);
            var covered = groups.Select(g => g.Id).ToHashSet();
            // A candidate must be published, must not already be a group and must not be a site
            // nav tag. It must also cover at least 3 loose events and at most 60% of them; the
            // largest 12 are taken.
            groups.AddRange(loose.TagCounts(used)
                .Where(c => c.Value.Published
                    && !covered.Contains(c.Key) && !nav.Contains(c.Key))
                .Where(c => c.Value.Count >= MinMinedEvents
                    && c.Value.Count <= loose.Count * UniversalTagShare)
                .OrderByDescending(c => c.Value.Count)
                .Take(MaxMinedGroups)
                .Select(c => (c.Key, c.Value.Label, c.Value.Count)));
        }
        groups = PolyGroups.Collapse(groups, counts);
        // The final groups are ordered by label with case ignored.
        groups.Sort((a, b) =>
            string.Compare(a.Label, b.Label, StringComparison.OrdinalIgnoreCase));
        return groups;
    }

    private async Task<List<(string Id, string Label, int Count)>> RegistryGroupsAsync(
        string[] steps, Dictionary<string, TagTally> counts, CancellationToken ct)
    {
        // Directly under the root the sports are listed; under a sport every league in the
        // registry is listed, not only that sport's. Other paths list nothing. Only ids present in
        // the counts are kept, labelled by league name or else by the tag's label.
        var (sports, leagues) = await SportsRegistryAsync(ct);
        List<string> ids;
        if (steps.Length == 1)
            ids = [.. sports];
        else if (sports.Contains(steps[^1]))
            ids = [.. leagues.Keys];
        else
            return [];
        return ids
            .Where(counts.ContainsKey)
            .Select(id => (Id: id,
                Label: leagues.TryGetValue(id, out var league)
                    ? league.Name : counts[id].Label,
                Count: counts[id].Count))
            .ToList();
    }
}
