/*
 * Connects the shared stock interface to SX. It reads sports, leagues, events, markets, balances,
 * orders, fills, positions and trades over a REST client, and it takes pushed books, orders,
 * fills, market states, public trades and live scores from one websocket. SetCredentials must run
 * first, as it builds the REST client that every other call uses; LoginAsync then reads the
 * metadata that supplies the collateral decimals, the odds ladder step and the signing domain.
 * Amounts arrive in base units and odds as percentage odds, and both are turned into tokens and
 * decimal odds; each two-outcome market becomes two runners, and a maker's bet shows as a back of
 * one runner plus a lay of the other. Books, watched markets, game state and team names are shared
 * between callers and stream handlers under one lock, and every reconnect after the first reads
 * books, open orders and fills again over REST.
 */
using System.Globalization;
using System.Security.Cryptography;
using BetSx.Net;
using BetSx.Net.Api;
using BetSx.Net.Api.Enums;
using BetSx.Net.Signing;
using BetSx.Stock.Account;
using BetSx.Stock.Discovery;
using BetSx.Stock.Games;
using BetSx.Stock.Market;
using BetSx.Stock.Orders;
using BetSx.Stock.Prices;
using BetSx.Stock.Stream;
using Microsoft.Extensions.Logging;
using GalmeLia.Crypto;
using GalmeLia.Net.Models;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using StockTrade = GalmeLia.Stock.Account.StockTrade;

namespace BetSx.Stock;

/// <summary>
/// Balance polling, discovery, trading and the stream all share the REST client set by
/// SetCredentials and the metadata read by LoginAsync, so calls that convert amounts or sign orders
/// depend on both having run.
/// </summary>
public sealed class BetSxStock : BetStock, IStock, IDisposable
{
    /// <summary>How often balances are refreshed. SX has no push, only polls.</summary>
    static readonly TimeSpan BalanceEvery = TimeSpan.FromSeconds(30);

    /// <summary>How long after its start time a fixture is checked for not having started.</summary>
    static readonly TimeSpan StaleAfter = TimeSpan.FromHours(6);

    /// <summary>
    /// Cancels the running balance poll; it is replaced on each SubscribeBalancesAsync and
    /// cancelled by Dispose, so at most one loop stays live.
    /// </summary>
    CancellationTokenSource? _balanceWatch;

    /// <summary>
    /// Subscribes to balance changes, any currency.
    /// SX has no balance channel, so the current balance is read now and
    /// read again on a watch.
    /// </summary>
    /// <remarks>
    /// A failed read is logged and not surfaced, so the last known balance stays.
    /// </remarks>
    public async Task SubscribeBalancesAsync(CancellationToken ct = default)
    {
        // The first read is awaited so listeners get a balance before the call returns; a read
        // error is only logged, while a cancellation of ct propagates.
        await PushBalancesAsync(ct);

        // Cancelling the earlier source first ends the loop of a previous call, so repeated
        // subscribes do not stack pollers.
        _balanceWatch?.Cancel();
        _balanceWatch = new CancellationTokenSource();
        // The loop is started without being awaited and runs until its source is cancelled; its
        // first read comes a full interval later, as the immediate read was done above.
        _ = WatchBalancesAsync(_balanceWatch.Token);

        Logger.LogInformation("[SX][SubscribeBalances] reading every {Seconds}s", BalanceEvery.TotalSeconds);
    }

    async Task WatchBalancesAsync(CancellationToken life)
    {
        try
        {
            while (!life.IsCancellationRequested)
            {
                // Task.Delay throws OperationCanceledException once the token is cancelled, which
                // ends the loop through the catch below; with 30 seconds between reads, the first
                // poll lands 30 seconds after subscribing.
                await Task.Delay(BalanceEvery, life);
                await PushBalancesAsync(life);
            }
        }
        catch (OperationCanceledException) { }
    }

    async Task PushBalancesAsync(CancellationToken ct)
    {
        try
        {
            // An empty list, which GetBalancesAsync gives for a refused read, is not raised, so
            // listeners keep the last balance they had. Cancellation is let through the filter so
            // the watch loop can end.
            IReadOnlyList<StockBalance> balances = await GetBalancesAsync(ct);
            if (balances.Count > 0)
                BalancesUpdated?.Invoke(balances);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Logger.LogError(ex, "[SX][PushBalances] read failed");
        }
    }

    /// <inheritdoc />
    /// <returns>The collateral balance and what is free of trades.</returns>
    /// <remarks>A refused read is logged and answered with no balances.</remarks>
    public async Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default)
    {
        ApiResponse<SxBalances> response = await _rest.FetchBalancesAsync(ct);
        // A response counts only when it succeeded and carries a balance list; success without a
        // list is handled like a refusal.
        List<SxBalance>? wallets = response is { IsSuccess: true, Data.Balances: not null } ? response.Data.Balances : null;
        if (wallets == null)
        {
            Logger.LogWarning("[SX][GetBalances] refused: {Error}", response.Error);
            return [];
        }

        // The currency falls back to USDC while no metadata has been read, that is before
        // LoginAsync.
        string currency = _metadata?.ActiveAsset?.Symbol ?? "USDC";
        decimal scale = BaseUnitScale();

        decimal available = 0, total = 0;
        // With a known collateral token only its wallet rows are summed, matched ignoring case;
        // with none known, every row is summed.
        string? collateral = _metadata?.ActiveAsset?.BaseToken;
        foreach (SxBalance wallet in wallets)
        {
            if (collateral is not null && !string.Equals(wallet.TokenAddress, collateral, StringComparison.OrdinalIgnoreCase)) continue;

            // Available is only the free amount; total adds pending free, escrowed and pending
            // escrow amounts. Example at six decimals: free 25,000,000 and escrowed 5,000,000 give
            // Available 25 and Total 30.
            available += wallet.AvailableAmount;
            total += wallet.AvailableAmount + wallet.PendingAvailableAmount + wallet.EscrowedAmount + wallet.PendingEscrowAmount;
        }

        // A successful read always gives exactly one row, with zeros when no wallet matched the
        // collateral.
        return
        [
            new StockBalance { Currency = currency, Available = available / scale, Total = total / scale }
        ];
    }

    /// <summary>Raised with every balance read of the watch.</summary>
    public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated;

    /// <summary>The sports SX lists.</summary>
    public async Task<IReadOnlyList<BetSxSport>> GetSportsAsync(CancellationToken ct = default)
    {
        // Unlike balances, a failed read throws with the service error or a default message; a
        // sport without a label is named by its numeric id.
        ApiResponse<List<SxSport>> response = await _rest.FetchSportsAsync(ct);
        if (!response.IsSuccess || response.Data == null)
            throw new InvalidOperationException(response.Error ?? "SX sports could not be read.");

        List<BetSxSport> sports = [];
        foreach (SxSport sport in response.Data)
            sports.Add(new BetSxSport(sport.SportId, sport.Label ?? sport.SportId.ToString()));

        return sports;
    }

    /// <summary>The active leagues of a sport, most popular first, with their event groups.</summary>
    public async Task<IReadOnlyList<BetSxLeague>> GetLeaguesAsync(int sportId, CancellationToken ct = default)
    {
        ApiResponse<List<SxLeague>> response = await _rest.FetchActiveLeaguesAsync(sportId, ct);
        if (!response.IsSuccess || response.Data == null)
            throw new InvalidOperationException(response.Error ?? "SX leagues could not be read.");

        List<BetSxLeague> leagues = [];
        // Leagues without a popularity sort as 0, and LINQ ordering is stable, so ties keep the
        // response order.
        foreach (SxLeague league in response.Data.OrderByDescending(static league => league.Popularity ?? 0m))
        {
            string id = league.LeagueId.ToString();
            List<BetSxGroup> groups = [];
            // Each key of the events-by-type map becomes a group, named through SxGroups; the
            // values under the keys are not read here.
            if (league.EventsByType is { } byType)
                foreach (string type in byType.Keys)
                    groups.Add(new BetSxGroup(type, SxGroups.Name(type)));

            leagues.Add(new BetSxLeague(id, league.Label ?? id, groups));
        }

        return leagues;
    }

    /// <summary>The events of a sport or league, grouped from the active markets listing.</summary>
    public async Task<IReadOnlyList<BetSxEventInfo>> GetEventsAsync(BetSxBrowse browse, CancellationToken ct = default)
    {
        // Filters start from the browse's own query pairs; the sport is always added and the
        // league only when one is set.
        List<(string, string)> filters = browse.ToQuery();
        filters.Add(("sportIds", browse.SportId.ToString()));
        if (browse.LeagueId != null)
            filters.Add(("leagueId", browse.LeagueId));

        // Without TodayOnly, the whole listing is grouped and passed through the stale filter with
        // no date check.
        if (!browse.TodayOnly)
            return await DropStaleAsync(GroupEvents(await ReadMarketsAsync(filters, ct)), ct);

        // TodayOnly asks for games from now on in Unix seconds, then keeps only events whose start
        // falls on today's date; an event without a start time is dropped here.
        filters.Add(("gameTime", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture)));
        if (!browse.MainLinesOnly)
            filters.Add(("onlyMainLine", "true"));

        List<BetSxEventInfo> today = [];
        // The date is compared in the machine's local time zone, so an event at 23:30 UTC counts
        // as tomorrow on a machine two hours ahead of UTC.
        foreach (BetSxEventInfo info in GroupEvents(await ReadMarketsAsync(filters, ct)))
            if (info.StartAt is { } start && start.ToLocalTime().Date == DateTime.Today)
                today.Add(info);

        Logger.LogInformation("[SX][GetEvents] today: {Count} events", today.Count);
        return await DropStaleAsync(today, ct);
    }

    /// <summary>
    /// Leaves out events long past their start time that SX still reports as not started.
    /// </summary>
    async Task<IReadOnlyList<BetSxEventInfo>> DropStaleAsync(IReadOnlyList<BetSxEventInfo> events, CancellationToken ct)
    {
        // Only events whose start lies more than six hours back are checked. With none, the input
        // list is returned as it is, without a request. Example: at 20:00 UTC an event starting at
        // 13:00 is overdue and one at 15:00 is not.
        List<string> overdue = [];
        DateTimeOffset cutoff = DateTimeOffset.UtcNow - StaleAfter;
        foreach (BetSxEventInfo info in events)
            if (info.StartAt is { } start && start < cutoff)
                overdue.Add(info.Id);

        if (overdue.Count == 0) return events;

        HashSet<string> stale = [];
        // Status is read in batches of 30 ids, so 70 overdue events give requests of 30, 30 and
        // 10. A failed batch is logged and skipped, which keeps its events rather than dropping
        // them.
        for (int first = 0; first < overdue.Count; first += StatusBatch)
        {
            List<string> batch = overdue.GetRange(first, Math.Min(StatusBatch, overdue.Count - first));
            ApiResponse<Dictionary<string, SxFixtureStatus>> response = await _rest.FetchFixtureStatusAsync(batch, ct);
            if (!response.IsSuccess || response.Data == null)
            {
                Logger.LogWarning("[SX][DropStale] status not read: {Error}", response.Error);
                continue;
            }

            // Only the statuses not started and about to start mark an event stale; any other
            // status, or an id missing from the answer, keeps it.
            foreach (KeyValuePair<string, SxFixtureStatus> status in response.Data)
                if (status.Value.Status is NotStarted or AboutToStart)
                    stale.Add(status.Key);
        }

        if (stale.Count == 0) return events;

        // The input order is kept; a new list is built only when at least one event is stale.
        List<BetSxEventInfo> kept = [];
        foreach (BetSxEventInfo info in events)
        {
            if (stale.Contains(info.Id))
                Logger.LogInformation("[SX][DropStale] {Event} {Name} kickoff {Start:u} still not started", info.Id, info.Name, info.StartAt);
            else
                kept.Add(info);
        }

        return kept;
    }

    /// <summary>The markets of one event, as discovery rows.</summary>
    public async Task<IReadOnlyList<BetSxMarketInfo>> GetEventMarketsAsync(string eventId, BetSxBrowse browse, CancellationToken ct = default)
    {
        List<(string, string)> filters = browse.ToQuery();
        filters.Add(("eventId", eventId));

        List<BetSxMarketInfo> result = [];
        // Markets without a hash are left out of the rows.
        foreach (SxMarket market in await ReadMarketsAsync(filters, ct))
            if (market.MarketHash != null)
                result.Add(market.ToMarketInfo());

        return result;
    }

    /// <summary>Fixtures matching a text, of one sport.</summary>
    public async Task<IReadOnlyList<BetSxEventInfo>> SearchAsync(string text, int sportId, CancellationToken ct = default)
    {
        // The search text is sent without a sport, so fixtures of other sports, and those lacking
        // an event id or league, are filtered out here.
        ApiResponse<List<SxSearchFixture>> response = await _rest.SearchAsync(text, ct);
        if (!response.IsSuccess || response.Data == null)
            throw new InvalidOperationException(response.Error ?? "SX search failed.");

        List<BetSxEventInfo> events = [];
        foreach (SxSearchFixture fixture in response.Data)
        {
            if (fixture.EventId == null || fixture.League is null) continue;
            if (fixture.League.SportId != sportId) continue;

            // An event counts as in play once its game time has passed, with no status check, and
            // it carries an empty market list.
            bool inPlay = fixture.GameTime is { } start && start <= DateTimeOffset.UtcNow;
            // A missing team name leaves that side blank, as string interpolation turns null into
            // an empty string.
            string name = $"{fixture.TeamOneName} v {fixture.TeamTwoName}";
            events.Add(new BetSxEventInfo(fixture.EventId, name, fixture.League.LeagueId.ToString(), fixture.League.Label,
                fixture.GameTime, inPlay, []));
        }

        Logger.LogInformation("[SX][Search] {Text} -> {Count} events", text, events.Count);
        return await DropStaleAsync(events, ct);
    }

    /// <summary>Every page of the active markets listing for the filters.</summary>
    async Task<List<SxMarket>> ReadMarketsAsync(List<(string, string)> filters, CancellationToken ct)
    {
        List<SxMarket> markets = [];
        string? key = null;
        for (int page = 0; page < MaxPages; page++)
        {
            // Each page copies the caller's filters and adds the key of the previous page, so the
            // caller's list is never changed.
            List<(string, string)> query = [.. filters];
            if (key != null)
                query.Add(("paginationKey", key));

            // Reading stops at an empty key or after 100 pages. Any failed page throws, and the
            // pages already read are discarded with it.
            ApiResponse<SxMarketsPage> response = await _rest.FetchActiveMarketsAsync(query, ct);
            if (!response.IsSuccess || response.Data is null)
                throw new InvalidOperationException(response.Error ?? "SX markets could not be read.");

            if (response.Data.Markets is { } rows)
                markets.AddRange(rows);

            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        return markets;
    }

    /// <summary>One event per fixture, in order of start time.</summary>
    IReadOnlyList<BetSxEventInfo> GroupEvents(List<SxMarket> markets)
    {
        Dictionary<string, List<BetSxMarketInfo>> byEvent = new();
        Dictionary<string, SxMarket> firstMarket = new();
        List<string> order = [];
        foreach (SxMarket market in markets)
        {
            // Rows without a hash or an event id are skipped; the first market seen for an event
            // supplies its name, league and start time.
            if (market.MarketHash == null || market.SportXEventId == null) continue;

            if (!byEvent.TryGetValue(market.SportXEventId, out List<BetSxMarketInfo>? infos))
            {
                infos = [];
                byEvent[market.SportXEventId] = infos;
                firstMarket[market.SportXEventId] = market;
                // The first-seen order of events is kept for building the list, before the final
                // sort.
                order.Add(market.SportXEventId);
            }

            infos.Add(market.ToMarketInfo());
        }

        List<BetSxEventInfo> events = [];
        foreach (string id in order)
        {
            List<BetSxMarketInfo> infos = byEvent[id];
            SxMarket first = firstMarket[id];
            bool inPlay = false;
            // An event is in play when any one of its markets is.
            foreach (BetSxMarketInfo info in infos)
                if (info.InPlay)
                    inPlay = true;

            events.Add(new BetSxEventInfo(id, first.EventName(), first.LeagueId?.ToString(), first.LeagueLabel,
                infos[0].StartAt, inPlay, infos));
        }

        // Events without a start time sort last through MaxValue; OrderBy is stable, so equal
        // start times keep the listing order.
        return events.OrderBy(static e => e.StartAt ?? DateTimeOffset.MaxValue).ToList();
    }

    /// <summary>One event per fixture of the active markets listing.</summary>
    public async Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default)
    {
        // The filter's type id is passed as the sport id; the first market seen for each event
        // stands for that event, and the page sets only its events.
        List<(string, string)> filters =
        [
            ("pageSize", PageSize.ToString())
        ];
        if (filter.TypeId is { } typeId)
            filters.Add(("sportIds", typeId));
        if (filter.InPlayOnly)
            filters.Add(("liveOnly", "true"));
        // From is a time and the listing takes Unix seconds, so 2023-11-14T22:13:20Z becomes
        // 1,700,000,000.
        if (filter.From is { } from)
            filters.Add(("gameTime", from.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture)));

        List<StockEvent> events = [];
        HashSet<string> seen = new(StringComparer.Ordinal);
        foreach (SxMarket market in await ReadMarketsAsync(filters, ct))
            if (market.SportXEventId is { } id && seen.Add(id))
                events.Add(ToStockEvent(market));

        return new StockEventPage { Events = events };
    }

    /// <summary>
    /// The discovery tree: sports at the top, the events of a sport below it,
    /// events and markets have no nodes beneath them here.
    /// </summary>
    public async Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default)
    {
        // Node ids carry a kind letter and a value: t for a sport, e for an event and m for a
        // market. Event and market nodes answer no children. A parent that does not parse, an
        // empty parent, or a sport value that is not a number falls through to the sport list.
        StockNodeId.TryParse(filter.ParentId, out string? kind, out string? value);
        if (kind == "m" || kind == "e")
            return new StockNodePage { Nodes = [] };

        if (kind == "t" && int.TryParse(value, out int sportId))
        {
            List<StockNode> events = [];
            // Events are gathered league by league with one listing read per league, so a sport
            // with twenty leagues takes at least twenty-one requests, not counting status checks.
            foreach (BetSxLeague league in await GetLeaguesAsync(sportId, ct))
            {
                BetSxBrowse browse = new() { SportId = sportId, LeagueId = league.Id };
                foreach (BetSxEventInfo info in await GetEventsAsync(browse, ct))
                    events.Add(new StockNode
                    {
                        Id = StockNodeId.Make("e", info.Id),
                        Name = info.Name,
                        Level = StockNodeLevel.Event,
                        ParentId = filter.ParentId,
                        HasChildren = true,
                        StartAt = info.StartAt?.ToUnixTimeMilliseconds(),
                        InPlay = info.InPlay,
                        ChildCount = info.Markets.Count
                    });
            }

            return new StockNodePage { Nodes = events };
        }

        List<StockNode> sports = [];
        foreach (BetSxSport sport in await GetSportsAsync(ct))
            sports.Add(new StockNode
            {
                Id = StockNodeId.Make("t", sport.Id.ToString()),
                Name = sport.Name,
                Level = StockNodeLevel.Type,
                HasChildren = true
            });

        return new StockNodePage { Nodes = sports };
    }

    public event Action<StockPriceUpdate>? PriceUpdated;
    public event Action<StockLink>? LinkChanged;
    public event Action<StockGameUpdate>? GameUpdated;

    /// <summary>
    /// IStock declares these events with non-nullable delegate types; the explicit accessors route
    /// them to the nullable public events, so handlers added through either view share one
    /// invocation list.
    /// </summary>
    event Action<StockGameUpdate> IStock.GameUpdated
    {
        add => GameUpdated += value;
        remove => GameUpdated -= value;
    }

    event Action<StockPriceUpdate> IStock.PriceUpdated
    {
        add => PriceUpdated += value;
        remove => PriceUpdated -= value;
    }

    public event Action<StockOrderUpdate>? OrderUpdated;
    public event Action<StockFillUpdate>? FillUpdated;

    event Action<StockOrderUpdate> IStock.OrderUpdated
    {
        add => OrderUpdated += value;
        remove => OrderUpdated -= value;
    }

    public StockType Type => StockType.BetSx;

    public StockAccount? Account { get; private set; }

    /// <summary>
    /// Only discovery, positions and games are claimed. Of the order options only cancelling the
    /// unmatched part is claimed, which PlaceOrderAsync maps to an IOC time in force.
    /// </summary>
    public bool Supports(StockCapability capability) =>
        capability == StockCapability.Discovery
        || capability == StockCapability.Positions
        || capability == StockCapability.Games;

    public bool Supports(StockOrderCapability capability) => capability == StockOrderCapability.CancelUnmatched;

    /// <summary>The app id carries the API key, the API key the private key that signs orders.</summary>
    public override void SetCredentials(string appId, string apiKey, string walletId)
    {
        // Runs once per instance: a second call throws, as the REST client is built here and never
        // replaced.
        if (_rest is not null)
            throw new InvalidOperationException("Credentials are already set for this stock instance.");

        // Blank values become null, so LoginAsync can refuse a missing API key and PlaceOrderAsync
        // a missing signer.
        _apiKey = string.IsNullOrWhiteSpace(appId) ? null : appId.Trim();
        _privateKey = string.IsNullOrWhiteSpace(apiKey) ? null : apiKey.Trim();
        // An unusable private key leaves the signer null. LoginAsync then refuses with
        // ApiKeyAccepted, and PlaceOrderAsync with NO_SIGNER.
        if (_privateKey != null)
            _signerAddress = SignerOf(_privateKey);

        // The sandbox flag is read now; changing it later does not move the REST client.
        string baseUrl = UseSandbox ? BetSxRestClient.TestnetUri : BetSxRestClient.MainnetUri;
        _rest = new BetSxRestClient(new HttpClient(), baseUrl, Logger, null);
        _rest.LogRaw = LogRaw;
        if (_apiKey != null)
            _rest.SetApiKey(_apiKey);
    }

    /// <returns>The wallet address of the key, null when the key is not usable.</returns>
    string? SignerOf(string privateKey)
    {
        try
        {
            // Only format, argument and invalid-operation errors count as an unusable key; any
            // other exception passes on to the caller of SetCredentials.
            return SxSigner.DeriveAddress(privateKey);
        }
        catch (Exception ex) when (ex is FormatException or ArgumentException or InvalidOperationException)
        {
            // Only the exception message is logged, not the key.
            Logger.LogWarning("[SX][SetCredentials] the private key is not a usable key: {Error}", ex.Message);
            return null;
        }
    }

    public void Dispose()
    {
        // Cancelling the source ends the balance poll loop at its next delay.
        _balanceWatch?.Cancel();
        _balanceWatch = null;

        // Handlers are detached before the stream is disposed, so no late push reaches this
        // instance through them; clearing the field lets a later OpenStreamAsync build a new
        // stream.
        if (_stream is not null)
        {
            _stream.BookUpdated -= OnBook;
            _stream.OrderUpdated -= OnOrder;
            _stream.FillUpdated -= OnFill;
            _stream.MarketsChanged -= OnMarkets;
            _stream.TradePublished -= OnPublicTrade;
            _stream.ScoreChanged -= OnScore;
            _stream.StatusChanged -= OnSocketStatus;
            _stream.Connected -= OnStreamConnected;
            _stream.Dispose();
            _stream = null;
        }
    }

    /// <summary>Base units per token of the collateral, six decimals when unknown.</summary>
    decimal BaseUnitScale()
    {
        // Ten is raised to the collateral decimals by repeated multiplication, exactly in decimal:
        // six decimals give 1,000,000, so 2,500,000 base units read as 2.5 tokens.
        int decimals = _metadata?.ActiveAsset?.Decimals ?? 6;
        decimal scale = 1m;
        for (int i = 0; i < decimals; i++)
            scale *= 10;

        return scale;
    }

    /// <summary>
    /// Assigned only in SetCredentials, which therefore must run before any call that reads or
    /// trades.
    /// </summary>
    BetSxRestClient _rest = null!;
    BetSxStreamClient? _stream;
    /// <summary>
    /// True once ConnectAsync has reported a connection; OpenStreamAsync then returns the stream
    /// without connecting again.
    /// </summary>
    bool _streamOpen;
    /// <summary>
    /// Counts Connected events, changed only through Interlocked, so OnStreamConnected can tell the
    /// first connect from reconnects.
    /// </summary>
    int _connects;
    /// <summary>
    /// Lets one caller at a time create or connect the stream.
    /// </summary>
    readonly SemaphoreSlim _streamGate = new(1, 1);

    string? _apiKey;
    string? _privateKey;
    string? _signerAddress;
    /// <summary>
    /// Read by LoginAsync. It holds the collateral decimals and token, the limits, the ladder step
    /// and the signing domain, and every conversion falls back or refuses while it is null.
    /// </summary>
    SxMetadata? _metadata;
    /// <summary>
    /// Set by LoginAsync only after every check has passed.
    /// </summary>
    SxProxy? _proxy;

    /// <summary>Guards the books, the watched markets and the game state.</summary>
    readonly object _bookLock = new();
    /// <summary>
    /// The newest book per market hash, as chosen by Keep.
    /// </summary>
    readonly Dictionary<string, SxBook> _books = new();
    /// <summary>
    /// The markets passed to SubscribeMarketsAsync, each with the last status pushed for it, null
    /// until the first push.
    /// </summary>
    readonly Dictionary<string, SxMarketStatus?> _watched = new();
    /// <summary>
    /// The subscribed game ids, each with the last period, time and server read, used to log a
    /// score only when it changes.
    /// </summary>
    readonly Dictionary<string, string?> _games = new();
    /// <summary>
    /// One serve tracker per game, created on the first score of that game.
    /// </summary>
    readonly Dictionary<string, SxServeTracker> _serves = new();

    /// <summary>The two competitor names per event, set when its markets arrive.</summary>
    readonly Dictionary<string, (string One, string Two)> _teams = new();

    /// <summary>
    /// The listing page size. The page caps bound every pagination loop: 100 pages of listings,
    /// orders, fills and positions, and 20 of public trades. The batch sizes cap the ids per
    /// request: 20 for scores and 30 for fixture status.
    /// </summary>
    internal const int PageSize = 100;
    const int MaxPages = 100;
    const int MaxTradePages = 20;
    const int ScoreBatch = 20;
    const int StatusBatch = 30;
    const int MarketHashChunk = 30;

    /// <summary>The SX status not started.</summary>
    const int NotStarted = 1;

    /// <summary>The SX status about to start.</summary>
    const int AboutToStart = 9;

    /// <summary>
    /// The SX sport id of tennis and the market type of the match winner, both used by
    /// GetTennisMatchesAsync.
    /// </summary>
    const int TennisSportId = 6;
    const int MatchWinnerType = 52;

    /// <summary>SX percentage odds for a probability of one.</summary>
    const decimal HundredPercent = 100_000_000_000_000_000_000m;

    /// <summary>The unit of the ladder step size.</summary>
    const decimal LadderBasis = 100_000m;

    /// <summary>SX percentage odds per ladder unit.</summary>
    const decimal LadderTick = 1_000_000_000_000_000m;

    /// <summary>How long a placed order stays valid.</summary>
    static readonly TimeSpan OrderLifetime = TimeSpan.FromHours(24);

    /// <summary>How long the account channels are waited for before an order is sent.</summary>
    static readonly TimeSpan AccountWait = TimeSpan.FromSeconds(5);

    /// <summary>Fills read per request.</summary>
    const int FillsPage = 50;

    /// <summary>The position states read, matched and locked.</summary>
    const string OpenPositions = "MATCHED,LOCKED";

    /// <summary>A bet beneath the market minimum stake.</summary>
    const string StakeTooLow = "TOTAL_BET_SIZE_TOO_LOW";

    /// <summary>The implied probabilities SX accepts off the step grid.</summary>
    static readonly decimal[] LadderExceptions = [.001m, .999m];

    /// <summary>How close a probability must sit to a rung to count as on it.</summary>
    static readonly decimal PriceTolerance = .000001m;

    /// <summary>
    /// Starts as Lost and changes only in OnSocketStatus, which raises LinkChanged on each change.
    /// </summary>
    public StockLink Link { get; private set; } = StockLink.Lost;

    /// <summary>Live scores of the games, published as game updates.</summary>
    public async Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default)
    {
        // Ids are claimed under the lock with TryAdd, so empty ids and games already subscribed
        // are skipped, and two callers never both fetch the same game.
        List<string> fresh = [];
        lock (_bookLock)
            foreach (string id in gameIds)
                if (id.Length > 0 && _games.TryAdd(id, null))
                    fresh.Add(id);

        if (fresh.Count == 0) return;

        BetSxStreamClient stream;
        try
        {
            stream = await OpenStreamAsync(ct);
        }
        catch
        {
            // Without a stream the games are forgotten again, so a later call subscribes them anew.
            lock (_bookLock)
                foreach (string id in fresh)
                    _games.Remove(id);
            throw;
        }
        // Live scores are subscribed as one channel; pushes for games not claimed above are
        // dropped in OnScore.
        stream.SubscribeLiveScores();

        // Current scores are read in batches of 20 and fed through OnScore, so listeners get a
        // first update before any push; a failed batch is logged and skipped.
        for (int start = 0; start < fresh.Count; start += ScoreBatch)
        {
            List<string> batch = fresh.GetRange(start, Math.Min(ScoreBatch, fresh.Count - start));
            ApiResponse<List<SxLiveScore>> response = await _rest.FetchLiveScoresAsync(batch, ct);
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][SubscribeGames] scores not read: {Error}", response.Error);
                continue;
            }

            foreach (SxLiveScore score in response.Data)
                OnScore(score);
        }

        Logger.LogInformation("[SX][SubscribeGames] {Count} games", fresh.Count);
    }

    void OnScore(SxLiveScore score)
    {
        string? id = score.EventId;
        // Pushes without an event id, or for games never subscribed, are ignored.
        if (id == null) return;

        string? previous;
        string read;
        (string One, string Two) teams;
        int? server;
        lock (_bookLock)
        {
            if (!_games.TryGetValue(id, out previous)) return;

            // Team names come from ToStockMarket; before any market of the event is built, the
            // tuple stays default and the update carries null names.
            _teams.TryGetValue(id, out teams);
            // The server is tracked per game.
            if (!_serves.TryGetValue(id, out SxServeTracker? tracker))
                _serves[id] = tracker = new SxServeTracker();
            // Runs under the lock, so two pushes of one game never read and update its tracker at
            // once.
            server = tracker.Server(score);
            read = $"{score.CurrentPeriod} {score.PeriodTime} {server}";
            _games[id] = read;
        }

        // The log line is written only when the period, time or server differs from the stored
        // read, but the game update below is raised on every push.
        if (previous != read)
            Logger.LogInformation("[SX][OnScore] {Game} sport={Sport} period={Period} time={Time} score={One}-{Two} server={Server} extra={Extra}",
                id, score.SportId, score.CurrentPeriod, score.PeriodTime, score.TeamOneScore, score.TeamTwoScore, server, score.Extra);

        GameUpdated?.Invoke(score.ToGameUpdate(teams.One, teams.Two, server));
    }

    /// <summary>The fixture, read from the listing of its markets.</summary>
    public async Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default)
    {
        List<(string, string)> filters =
        [
            ("pageSize", PageSize.ToString()),
            ("eventId", eventId)
        ];

        // The listing is filtered by event id, yet each row is still checked; the first matching
        // market builds the event, and null means no listed market carries it.
        foreach (SxMarket market in await ReadMarketsAsync(filters, ct))
            if (market.SportXEventId == eventId)
                return ToStockEvent(market);

        return null;
    }

    /// <inheritdoc />
    /// <returns>Every market of the event, none for an event of another stock.</returns>
    public async Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default)
    {
        if (stockEvent is not BetSxEvent sxEvent) return [];

        List<(string, string)> filters =
        [
            ("pageSize", PageSize.ToString()),
            ("eventId", sxEvent.Id)
        ];

        List<StockMarket> markets = [];
        // Each market built records its event's team names for later score updates.
        foreach (SxMarket market in await ReadMarketsAsync(filters, ct))
            if (market.MarketHash != null)
                markets.Add(ToStockMarket(market, sxEvent));

        return markets;
    }

    /// <summary>One market of the event, read by its market hash.</summary>
    public async Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default)
    {
        // Ids that are not market hashes answer null without a request. A failed read or a row
        // without a hash also answers null, so null does not tell these cases apart.
        if (stockEvent is not BetSxEvent sxEvent || !marketId.IsMarketHash()) return null;

        string[] one = [marketId];

        ApiResponse<List<SxMarket>> response = await _rest.FetchMarketsByHashAsync(one, ct);
        SxMarket? market = response.Data?.FirstOrDefault();

        if (!response.IsSuccess || market?.MarketHash is null) return null;

        return ToStockMarket(market, sxEvent);
    }

    /// <summary>The event a market belongs to, read by its market hash.</summary>
    public async Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default)
    {
        if (!marketId.IsMarketHash()) return null;

        string[] one = [marketId];

        ApiResponse<List<SxMarket>> response = await _rest.FetchMarketsByHashAsync(one, ct);
        SxMarket? market = response.Data?.FirstOrDefault();

        // A market row without an event id answers null, as no event can be built from it.
        if (!response.IsSuccess || market?.SportXEventId is null) return null;

        return ToStockEvent(market);
    }

    /// <summary>
    /// Game time is in Unix seconds and StartAt in milliseconds, so 1,700,000,000 becomes
    /// 1,700,000,000,000. The event id doubles as the game id that SubscribeGamesAsync takes.
    /// </summary>
    BetSxEvent ToStockEvent(SxMarket market) => new()
    {
        Id = market.SportXEventId,
        Name = market.EventName(),
        SportId = market.SportId?.ToString(),
        StartAt = market.GameTime is { } seconds ? seconds * 1000L : null,
        GameId = market.SportXEventId
    };

    BetSxMarket ToStockMarket(SxMarket market, BetSxEvent stockEvent)
    {
        string? id = market.SportXEventId;
        // Team names are stored per event under the lock, for OnScore to attach to game updates.
        if (id != null)
            lock (_bookLock)
                _teams[id] = (market.TeamOneName, market.TeamTwoName);

        (string name, int rank) = SxMarketTypes.Of(market.Type);
        bool active = market.Status == SxMarketStatus.Active;

        // In play means active with a game time already passed; a closed market is never in play
        // here, whatever its time.
        bool started = active && market.GameTime is { } seconds
                    && DateTimeOffset.FromUnixTimeSeconds(seconds) <= DateTimeOffset.UtcNow;

        // MinStake turns the metadata minimum from base units into tokens and is 0 while unknown:
        // 1,000,000 base units at six decimals is 1.
        BetSxMarket result = new(stockEvent)
        {
            LadderStep = LadderStep(),
            MarketType = market.Type,
            TypeName = name,
            TypeRank = rank,
            Line = market.Line,
            MainLine = market.MainLine ?? false,
            Id = market.MarketHash,
            Name = $"{market.OutcomeOneName} / {market.OutcomeTwoName}",
            State = active ? StockMarketState.Open : StockMarketState.Closed,
            InPlay = started,
            MinStake = (_metadata?.Limits?.OrderSizeMinimumBaseUnits ?? 0m) / BaseUnitScale()
        };

        // Outcome one is sort priority 0 and outcome two is 1. Their ids derive from the market
        // hash and the outcome flag, which PlaceOrderAsync and the book code rebuild the same way.
        result.AddRunners([
            new BetSxRunner(result)
            {
                Id = SxIds.RunnerId(market.MarketHash, true),
                Title = market.OutcomeOneName,
                SortPriority = 0
            },
            new BetSxRunner(result)
            {
                Id = SxIds.RunnerId(market.MarketHash, false),
                Title = market.OutcomeTwoName,
                SortPriority = 1
            }
        ]);
        // The two runners are set as mirrors of each other, matching how books and trades show one
        // bet as a back of one runner and a lay of the other.
        result.SetMirror(SxIds.RunnerId(market.MarketHash, true), SxIds.RunnerId(market.MarketHash, false));

        return result;
    }

    /// <returns>The placed order with its matched stake, or the reason it was refused.</returns>
    public async Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
    {
        // Every check before the stream opens is local: a signer, the signing domain and
        // collateral from LoginAsync, odds above 1, a positive size, and one of the market's two
        // runner ids.
        if (_privateKey == null || _signerAddress == null)
            return SxOrderResults.Refuse("NO_SIGNER");

        // The verifying contract and the collateral were read with the metadata.
        SxDomain? domain = _metadata?.Domain;
        string? collateral = _metadata?.ActiveAsset?.BaseToken;
        if (domain is null || collateral is null)
            return SxOrderResults.Refuse("METADATA");

        if (request.Price <= 1m || request.Size <= 0)
            return SxOrderResults.Refuse("BAD_ORDER");

        // Any runner id other than the market's two ids is refused.
        bool onOutcomeOne = runner.Id == SxIds.RunnerId(runner.Market.Id, true);
        if (!onOutcomeOne && runner.Id != SxIds.RunnerId(runner.Market.Id, false))
            return SxOrderResults.Refuse("BAD_RUNNER");

        // Decimal odds to the implied probability SX signs.
        // A lay is the same bet seen from the other outcome, so the stake in
        // base units is the liability of the lay.
        bool outcomeOne = onOutcomeOne;
        // Example: a back at 2.5 for 10 signs the runner's own outcome at implied 0.4 with 10 at
        // risk. A lay at 2.5 for 10 signs the other outcome at 0.6 with 15 at risk, the liability
        // 10 × 1.5.
        decimal implied = 1m / request.Price;
        decimal toRisk = request.Size;
        if (request.Side == StockSide.Lay)
        {
            outcomeOne = !onOutcomeOne;
            implied = 1m - implied;
            toRisk = request.Size * (request.Price - 1m);
        }

        // OnLadder gives 0 without a ladder and reaches 100 percent only at the top rung; both
        // ends are refused.
        decimal odds = OnLadder(implied);
        if (odds <= 0m || odds >= HundredPercent)
            return SxOrderResults.Refuse("ODDS");

        // Base units are truncated toward zero: 10.1234567 tokens at six decimals become
        // 10,123,456.
        decimal stake = Math.Round(toRisk * BaseUnitScale(), 0, MidpointRounding.ToZero);

        // Opening the stream throws if it does not connect, so no order is sent without it.
        BetSxStreamClient stream = await OpenStreamAsync(ct);

        // A timeout here is only logged; the order is still sent.
        if (!await stream.WaitAccountAsync(_signerAddress, AccountWait))
            Logger.LogWarning("[SX][PlaceOrder] account channels not confirmed in {Wait}s, its updates may be missed",
                AccountWait.TotalSeconds);

        // Amounts and odds go out as whole-number strings. A random 32-byte salt makes each signed
        // order differ, the expiry lies 24 hours ahead, and CancelUnmatched selects IOC, otherwise
        // GTC.
        SxNewOrder order = new()
        {
            MarketHash = runner.Market.Id,
            Maker = _signerAddress,
            BaseToken = collateral,
            TotalBetSize = stake.ToString("0", CultureInfo.InvariantCulture),
            PercentageOdds = odds.ToString("0", CultureInfo.InvariantCulture),
            Salt = EthCrypto.ToHex(RandomNumberGenerator.GetBytes(32)),
            Expiry = DateTimeOffset.UtcNow.Add(OrderLifetime).ToUnixTimeSeconds(),
            IsMakerBettingOutcomeOne = outcomeOne,
            TimeInForce = request.CancelUnmatched ? "IOC" : "GTC",
            ClientOrderId = request.CustomOrderId
        };
        // The signature covers the fields set above, so none may change after this line. The
        // digest computed from the same domain is kept to compare with the id the service returns.
        order.OrderSignature = SxSigner.SignOrder(domain, order, _privateKey);
        string signedId = SxSigner.OrderId(domain, order);

        // WaitForOutcome asks for the match result in the same answer, which is read below as the
        // outcome.
        ApiResponse<SxPlaced> response = await _rest.PostOrdersAsync(
            new SxNewOrders { Orders = [order], WaitForOutcome = true }, ct);

        List<SxPlacedOrder>? results = response.Data?.Orders;
        // Without a placed row, a stake below the minimum is reported as MinimumStake, and any
        // other failure as unanswered with its error code.
        if (!response.IsSuccess || results is not { Count: > 0 })
        {
            Logger.LogWarning("[SX][PlaceOrder] {Market} refused: {Code} {Error}",
                runner.Market.Id, response.ErrorCode, response.Error);
            if (response.ErrorCode == StakeTooLow)
                return new StockOrderResult { Reason = StockRejectReason.MinimumStake, Code = response.ErrorCode };
            return SxOrderResults.Unanswered(response.ErrorCode);
        }

        SxPlacedOrder result = results[0];
        // A differing id is only logged; the id from the service is reported from here on.
        if (!string.Equals(result.OrderId, signedId, StringComparison.OrdinalIgnoreCase))
            Logger.LogWarning("[SX][PlaceOrder] order id {Remote} differs from the signed digest {Local}",
                result.OrderId, signedId);

        // A row that is not Placed is refused with its failure reason, or FAILED when it has none.
        if (result.Status != SxSubmitStatus.Placed)
        {
            Logger.LogWarning("[SX][PlaceOrder] {Market} {Status} command={Command}",
                runner.Market.Id, result.Status, result.CommandId);
            return SxOrderResults.Refuse(result.FailureReason ?? "FAILED");
        }

        StockOrderUpdate placed = ToPlacedOrder(result, order, request);
        Logger.LogInformation("[SX][PlaceOrder] {Id} {Market} runner={Runner} odds={Price} stake={Stake} {Tif} -> {State}",
            placed.OrderId, runner.Market.Id, placed.RunnerId, placed.Price, placed.Size, order.TimeInForce,
            result.Outcome?.State?.ToString() ?? "none");
        return new StockOrderResult { Order = placed };
    }

    /// <summary>The order as sent, with the matched and remaining stake of its outcome.</summary>
    StockOrderUpdate ToPlacedOrder(SxPlacedOrder result, SxNewOrder order, StockOrderRequest request)
    {
        decimal scale = BaseUnitScale();
        // Stake and odds are read back from the strings that were signed, so the report shows the
        // rung and the truncated stake rather than the request. Example: percentage odds
        // 43,475,000,000,000,000,000 give 0.43475 and a price of 2.300173.
        decimal stake = decimal.Parse(order.TotalBetSize, CultureInfo.InvariantCulture) / scale;
        decimal implied = decimal.Parse(order.PercentageOdds, CultureInfo.InvariantCulture) / HundredPercent;

        SxOrderOutcome? outcome = result.Outcome;
        // Matched is the fill amount. Remaining comes from the outcome when it is given, else it
        // is stake minus matched: a stake of 10 with 4 filled and no remaining field leaves 6.
        decimal matched = outcome?.FillAmount is { } fill ? fill / scale : 0;
        decimal unmatched = stake - matched;
        if (outcome?.RemainingAmount is { } remaining)
            unmatched = remaining / scale;

        // No outcome, or a state not listed here, counts as Open.
        StockOrderStatus? status = (outcome?.State) switch
        {
            SxOutcomeState.Matched => StockOrderStatus.Matched,
            SxOutcomeState.PartiallyMatched => StockOrderStatus.PartiallyMatched,
            SxOutcomeState.Cancelled or SxOutcomeState.Closed => StockOrderStatus.Cancelled,
            _ => StockOrderStatus.Open
        };

        return new StockOrderUpdate
        {
            OrderId = result.OrderId ?? string.Empty,
            CustomOrderId = request.CustomOrderId,
            MarketId = order.MarketHash,
            RunnerId = SxIds.RunnerId(order.MarketHash, order.IsMakerBettingOutcomeOne),
            Side = StockSide.Back, // SX signs no side.
            Status = status,
            Price = Math.Round(1m / implied, 6),
            Size = stake,
            PlacedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            SizeRemaining = unmatched
        };
    }

    /// <summary>Cancels one order.</summary>
    public async Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        SxCancelRequest cancel = new()
        {
            Orders = [new SxCancelId { OrderId = orderId }]
        };

        ApiResponse<SxCancelResult> response = await _rest.CancelOrdersAsync(cancel, ct);
        if (!response.IsSuccess || response.Data is null)
        {
            Logger.LogWarning("[SX][CancelOrder] {Id} refused: {Error}", orderId, response.Error);
            return SxOrderResults.Unanswered(response.ErrorCode);
        }

        // Success needs this id in the cancelled list; a refusal for it carries its own reason.
        if (response.Data.Cancelled.HasOrder(orderId))
        {
            Logger.LogInformation("[SX][CancelOrder] {Id} cancelled", orderId);
            return new StockOrderResult();
        }

        SxCancelId? refused = response.Data.NotCancelled.FindOrder(orderId);
        if (refused is not null)
        {
            Logger.LogWarning("[SX][CancelOrder] {Id} not cancelled: {Reason}", orderId, refused.Reason);
            return SxOrderResults.Refuse(refused.Reason ?? "NOT_CANCELLED");
        }

        // Answered, but about some other order: do not lie about a cancel.
        Logger.LogInformation("[SX][CancelOrder] {Id} unconfirmed", orderId);
        return new StockOrderResult { Reason = StockRejectReason.Unknown };
    }

    /// <summary>The stored order, without its matches.</summary>
    public async Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default)
    {
        ApiResponse<SxOrder> response = await _rest.FetchOrderAsync(orderId, ct);
        // A failed read, or a stored order lacking an id, market or creation time, answers null.
        return response is { IsSuccess: true, Data: { } order }
            ? ToOrderUpdate(order, [])
            : null;
    }

    /// <summary>The open orders of the account, without their matches.</summary>
    public async Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default)
    {
        List<StockOrderUpdate> orders = [];
        foreach (SxOrder open in await OpenOrdersAsync(ct))
            if (ToOrderUpdate(open, []) is { } update)
                orders.Add(update);

        return orders;
    }

    /// <summary>
    /// Every order of the account on the market with its own matches,
    /// open orders through the list, the rest from the fills of it.
    /// </summary>
    public async Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default)
    {
        // Three passes: every page of the account's fills is read and grouped by order for this
        // market; then the market's open orders take their trades; last, every filled order that
        // is not open is read by id or rebuilt from its fills. Order ids compare ignoring case in
        // both maps and in the open set.
        Dictionary<string, List<StockTradeUpdate>> tradesByOrder = new(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, SxFill> fillByOrder = new(StringComparer.OrdinalIgnoreCase);
        string? key = null;
        for (int page = 0; page < MaxPages; page++)
        {
            ApiResponse<SxFillsPage> response = await _rest.FetchFillsAsync(FillsPage, key, ct);
            // A failed page ends the fill read and keeps what earlier pages gave.
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][GetMarketOrders] fills not read: {Error}", response.Error);
                break;
            }

            foreach (SxFill fill in response.Data.Fills ?? [])
            {
                // Fills of other markets, fills without an order id, and fills that are no real
                // trade per ToTradeUpdate are skipped.
                if (fill.MarketHash != marketId) continue;
                if (fill.OrderId is not { } orderId) continue;
                if (ToTradeUpdate(fill) is not { } trade) continue;

                if (!tradesByOrder.TryGetValue(orderId, out List<StockTradeUpdate>? trades))
                {
                    trades = [];
                    tradesByOrder[orderId] = trades;

                    // Kept for the fills-only path.
                    fillByOrder[orderId] = fill;
                }

                trades.Add(trade);
            }

            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        List<StockOrderUpdate> updates = [];
        HashSet<string> open = new(StringComparer.OrdinalIgnoreCase);
        foreach (SxOrder order in await OpenOrdersAsync(ct))
        {
            if (order.MarketHash != marketId) continue;
            if (order.Id is not { } orderId) continue;

            open.Add(orderId);
            // An open order without fills gets an empty trade list.
            if (ToOrderUpdate(order, tradesByOrder.GetValueOrDefault(orderId) ?? []) is { } update)
                updates.Add(update);
        }

        // Matched orders are not in the open listing, they are read one by one.
        foreach ((string orderId, List<StockTradeUpdate> trades) in tradesByOrder)
        {
            if (open.Contains(orderId)) continue;

            ApiResponse<SxOrder> response = await _rest.FetchOrderAsync(orderId, ct);
            if (response is { IsSuccess: true, Data: { } order })
            {
                if (ToOrderUpdate(order, trades) is { } update)
                    updates.Add(update);
                continue;
            }

            // Rebuild what the fills prove: match odds, summed stake, nothing unmatched.
            StockTradeUpdate first = trades.MinBy(static t => t.MatchedAt)!;
            // The first fill seen for the order supplies its client id and outcome, and the
            // earliest trade supplies the price and the placed time.
            SxFill fill = fillByOrder[orderId];
            Logger.LogDebug("[SX][GetMarketOrders] order {Order} of market {Market} not readable ({Error}), built from {Count} fills",
                orderId, marketId, response.Error, trades.Count);

            updates.Add(new StockOrderUpdate
            {
                OrderId = orderId,
                CustomOrderId = fill.ClientOrderId,
                MarketId = marketId,
                RunnerId = SxIds.RunnerId(marketId, fill.IsBettingOutcomeOne),
                Side = StockSide.Back, // SX signs no side.
                Status = StockOrderStatus.PartiallyMatched,
                Price = first.Price,
                Size = trades.Sum(static t => t.Size),
                PlacedAt = first.MatchedAt,
                SizeRemaining = 0,
                Trades = trades
            });
        }

        return updates;
    }

    /// <summary>Every page of the open listing of the account.</summary>
    /// <returns>The orders read up to the first failed page, the failure logged.</returns>
    async Task<List<SxOrder>> OpenOrdersAsync(CancellationToken ct)
    {
        List<SxOrder> orders = [];
        string? key = null;
        for (int page = 0; page < MaxPages; page++)
        {
            ApiResponse<SxOrdersPage> response = await _rest.FetchOpenOrdersAsync(key, ct);
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][OpenOrders] refused: {Error}", response.Error);
                break;
            }

            // A page without orders adds nothing, but paging still follows its key.
            orders.AddRange(response.Data.Orders ?? []);
            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        return orders;
    }

    /// <summary>Null when the order lacks its id, its market or its creation time.</summary>
    StockOrderUpdate? ToOrderUpdate(SxOrder order, IReadOnlyList<StockTradeUpdate> trades)
    {
        // The price comes from the percentage odds through SxOdds, and sizes divide base units by
        // the collateral scale, so 5,000,000 is 5 at six decimals.
        if (order.Id is not { } id
         || order.MarketHash is not { } marketId
         || order.CreatedAt is not { } placed)
            return null;

        decimal scale = BaseUnitScale();
        return new StockOrderUpdate
        {
            OrderId = id,
            CustomOrderId = order.ClientOrderId,
            MarketId = marketId,
            RunnerId = SxIds.RunnerId(marketId, order.IsBettingOutcomeOne),
            Side = StockSide.Back, // SX signs no side.
            Status = order.ToStockStatus(),
            Price = SxOdds.Price(order.PercentageOdds),
            Size = order.TotalBetSize / scale,
            PlacedAt = placed.ToUnixTimeMilliseconds(),
            SizeRemaining = order.RemainingSize / scale,
            Trades = trades
        };
    }

    /// <returns>Null when the fill carries no trade.</returns>
    StockTradeUpdate? ToTradeUpdate(SxFill fill)
    {
        // Parlay fills, failed fills, and fills without a match id or creation time give no trade.
        if (fill is not { MatchId: not null, IsParlay: false }
         || fill.Status == SxFillStatus.Failed
         || fill.CreatedAt is not { } at)
            return null;

        return new StockTradeUpdate
        {
            TradeId = fill.MatchId,
            Side = StockSide.Back, // SX signs no side.
            Price = SxOdds.Price(fill.FillOdds),
            Size = fill.FillAmount / BaseUnitScale(),
            Fee = FeeOf(fill),
            IsMaker = fill.IsMaker,
            MatchedAt = at.ToUnixTimeMilliseconds()
        };
    }

    decimal FeeOf(SxFill fill)
    {
        // The fee is gross return minus net return and never below zero: 20,000,000 and 19,800,000
        // at six decimals give 0.2.
        if (fill.ReturnAmount <= fill.NetReturnAmount) return 0m;
        return (fill.ReturnAmount - fill.NetReturnAmount) / BaseUnitScale();
    }

    internal void OnOrder(SxOrder order)
    {
        // Stream pushes and the reseed both feed this; an order without an id is dropped silently.
        if (order.Id is null) return;

        if (ToOrderUpdate(order, []) is not { } update)
        {
            Logger.LogWarning("[SX][OnOrder] {Id} came without market or creation time, skipped", order.Id);
            return;
        }

        Logger.LogInformation("[SX][OnOrder] {Id} {Status} {Reason} remaining={Remaining}",
            order.Id, update.Status, order.InactiveReason, update.SizeRemaining);
        OrderUpdated?.Invoke(update);
    }

    internal void OnFill(SxFill fill)
    {
        // Only fills with an order id, a market and a real trade are raised; any other fill ends
        // here without a log.
        if (fill is not { OrderId: not null, MarketHash: not null } || ToTradeUpdate(fill) is not { } trade)
            return;

        Logger.LogInformation("[SX][OnFill] {Order} match={Match} odds={Price} stake={Stake} fee={Fee} maker={Maker} {Status}",
            fill.OrderId, fill.MatchId, trade.Price, trade.Size, trade.Fee, fill.IsMaker, fill.Status);

        FillUpdated?.Invoke(new StockFillUpdate
        {
            MarketId = fill.MarketHash,
            RunnerId = SxIds.RunnerId(fill.MarketHash, fill.IsBettingOutcomeOne),
            OrderId = fill.OrderId,
            Trade = trade
        });
    }

    /// <summary>Every matched or locked position of the account.</summary>
    public async Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default)
    {
        List<StockPosition> positions = [];

        string? key = null;
        for (int page = 0; page < MaxPages; page++)
        {
            // Matched and locked states go in one request string; a failed page ends the read and
            // keeps the positions so far.
            ApiResponse<SxPositionsPage> response = await _rest.FetchPositionsAsync(OpenPositions, key, ct);
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][GetPositions] positions not read: {Error}", response.Error);
                break;
            }

            foreach (SxPosition position in response.Data.Positions ?? [])
                positions.AddRange(ToPositions(position));

            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        Logger.LogInformation("[SX][GetPositions] {Count} positions", positions.Count);
        return positions;
    }

    /// <summary>One row per outcome the account holds, in tokens of the collateral.</summary>
    List<StockPosition> ToPositions(SxPosition position)
    {
        List<StockPosition> positions = [];
        if (position.Market?.MarketHash is not { } marketId)
            return positions;

        SxMarket market = position.Market;

        // An outcome counts as held when its average odds are positive; missing odds count as not
        // held.
        bool outcomeOne = position.Odds?.OutcomeOne > 0;
        bool outcomeTwo = position.Odds?.OutcomeTwo > 0;

        // The stake is only given when the position sits on one outcome.
        decimal staked = 0m;
        // When both outcomes are held, each row carries 0 stake; when neither is, no row is made
        // and the list stays empty.
        if (outcomeOne != outcomeTwo)
            staked = position.TotalStake / BaseUnitScale();

        if (outcomeOne) positions.Add(ToPosition(market, true, market.OutcomeOneName, staked, SxOdds.Price(position.Odds!.OutcomeOne!.Value)));
        if (outcomeTwo) positions.Add(ToPosition(market, false, market.OutcomeTwoName, staked, SxOdds.Price(position.Odds!.OutcomeTwo!.Value)));

        return positions;
    }

    /// <summary>
    /// Size and cost are both the stake, bought at the outcome's average odds. Value and profit are marked unknown.
    /// </summary>
    static StockPosition ToPosition(SxMarket market, bool outcomeOne, string outcomeName, decimal stake, decimal price) => new()
    {
        MarketId = market.MarketHash,
        RunnerId = SxIds.RunnerId(market.MarketHash, outcomeOne),
        MarketName = $"{market.OutcomeOneName} / {market.OutcomeTwoName}",
        EventName = market.EventName(),
        OutcomeTitle = outcomeName,
        EndAt = market.GameTime is { } seconds ? seconds * 1000L : null,
        Size = stake,
        Cost = stake,
        AvgPrice = price,
        ValueKnown = false,
        PnlKnown = false
    };

    /// <summary>
    /// Always answers NoPosition, without a request.
    /// </summary>
    public Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default)
        => Task.FromResult(StockRedeem.Of(StockRedeemStatus.NoPosition));

    /// <summary>The odds a price may be taken on, the same grid SX signs.</summary>
    public Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default)
    {
        // Null without a positive step. A step of 25 units is 0.00025, which gives the rungs 4000,
        // 2000, 1333.333333 and so on down to 1.00025, 3,999 prices in all.
        if (_metadata?.OddsLadderStepSize is not { } spacing || spacing <= 0) return Task.FromResult<StockLadder?>(null);

        decimal step = spacing / LadderBasis;
        List<decimal> taken = [];

        // The odds of every probability on the step grid.
        for (decimal price = step; price < 1m; price += step)
            taken.Add(Math.Round(1m / price, 6));

        // The contract's own prices, off the grid.
        foreach (decimal odds in LadderExceptions)
        {
            // With a step of 0.02, neither 0.001 nor 0.999 is a rung, so 1000 and 1.001001 are
            // appended after the grid and the list is not sorted.
            decimal off = Math.Round(1m / odds, 6);
            if (!taken.Contains(off)) taken.Add(off);
        }

        return Task.FromResult<StockLadder?>(new StockLadder(marketId, taken));
    }

    /// <summary>The traded stakes of a market, summed by runner and odds.</summary>
    public async Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default)
    {
        // Each public trade is split into its back and lay prints, and the sizes add up per runner
        // and rounded price. Reading stops at 20 pages or at the first failure, keeping the totals
        // so far.
        Dictionary<(string RunnerId, decimal Price), decimal> totals = [];

        string? key = null;
        int trades = 0;
        for (int page = 0; page < MaxTradePages; page++)
        {
            ApiResponse<SxPublicTradesPage> response = await _rest.FetchPublicTradesAsync(marketId, key, ct);
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][GetTraded] {Market} not read: {Error}", marketId, response.Error);
                break;
            }

            foreach (SxPublicTrade trade in response.Data.Trades ?? [])
            {
                foreach (StockPublicTrade print in Prints(trade))
                {
                    totals.TryGetValue((print.RunnerId, print.Price), out decimal total);
                    totals[(print.RunnerId, print.Price)] = total + print.Size;
                }

                trades++;
            }

            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        List<StockTradedLevel> result = [];
        foreach (KeyValuePair<(string RunnerId, decimal Price), decimal> level in totals)
            result.Add(new StockTradedLevel { RunnerId = level.Key.RunnerId, Price = level.Key.Price, Size = level.Value });

        Logger.LogInformation("[SX][GetTraded] {Market}: {Trades} trades on {Levels} rungs", marketId, trades, result.Count);
        return result;
    }

    /// <summary>The traded stake of every market of the event, parlays left out.</summary>
    public async Task<IReadOnlyDictionary<string, decimal>> GetEventVolumesAsync(string eventId, CancellationToken ct = default)
    {
        // Volume is the sum of trade stakes in tokens per market hash, skipping parlays and rows
        // without a hash; the 20-page cap bounds the read.
        Dictionary<string, decimal> volumes = [];
        decimal scale = BaseUnitScale();

        string? key = null;
        int trades = 0;
        for (int page = 0; page < MaxTradePages; page++)
        {
            ApiResponse<SxPublicTradesPage> response = await _rest.FetchEventTradesAsync(eventId, key, ct);
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][GetEventVolumes] {Event} not read: {Error}", eventId, response.Error);
                break;
            }

            foreach (SxPublicTrade trade in response.Data.Trades ?? [])
            {
                if (trade.IsParlay) continue;
                if (trade.MarketHash is not { } market) continue;

                volumes.TryGetValue(market, out decimal stake);
                volumes[market] = stake + trade.TotalStake / scale;
                trades++;
            }

            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        Logger.LogInformation("[SX][GetEventVolumes] {Event}: {Trades} trades on {Markets} markets", eventId, trades, volumes.Count);
        return volumes;
    }

    void OnPublicTrade(SxPublicTrade trade)
    {
        string? marketId = trade.MarketHash;
        if (marketId == null) return;

        // Only trades of markets passed to SubscribeMarketsAsync are raised; the check holds the
        // lock, but the raise happens outside it.
        lock (_bookLock)
            if (!_watched.ContainsKey(marketId)) return;

        List<StockPublicTrade> prints = Prints(trade);
        if (prints.Count == 0) return;

        PriceUpdated?.Invoke(new StockPriceUpdate
        {
            MarketId = marketId,
            StockTime = trade.BetTime?.ToUnixTimeMilliseconds(),
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            PublicTrades = prints
        });
    }

    /// <summary>
    /// The traded price as two prints: a back of the runner at its odds, and
    /// the same wager from the other side as a lay of the other runner.
    /// </summary>
    /// <remarks>
    /// The traded odds are a weighted average, they are snapped to the nearest rung
    /// and price and size are rounded to six decimals.
    /// </remarks>
    List<StockPublicTrade> Prints(SxPublicTrade trade)
    {
        List<StockPublicTrade> prints = [];
        // Parlays, rows without a hash, and trades without positive odds or stake give no prints.
        if (trade.MarketHash is not { } marketId
         || trade.IsParlay
         || trade.WeightedAverageOdds <= 0
         || trade.TotalStake <= 0)
            return prints;

        // Traded odds are snapped before use, so an average of 0.4349 with a 0.00025 step becomes
        // 0.435.
        decimal implied = SnapToRung(trade.WeightedAverageOdds / HundredPercent);
        // Snapping can reach 0 or 1, where no decimal odds exist; such a trade gives no prints.
        if (implied <= 0 || implied >= 1) return prints;

        decimal stake = trade.TotalStake / BaseUnitScale();
        string forOutcome = SxIds.RunnerId(marketId, trade.IsBettingOutcomeOne);
        string againstOutcome = SxIds.RunnerId(marketId, !trade.IsBettingOutcomeOne);

        prints.Add(new StockPublicTrade
        {
            RunnerId = forOutcome,
            Side = StockSide.Back,
            Price = Math.Round(1m / implied, 6),
            Size = Math.Round(stake, 6)
        });

        // Example: 0.4 and 50 tokens give a back at 2.5 for 50 on the traded outcome, and a lay at
        // 1.666667 for 75, the liability 50 × 0.6 / 0.4, on the other.
        decimal liability = stake * (1m - implied) / implied;
        prints.Add(new StockPublicTrade
        {
            RunnerId = againstOutcome,
            Side = StockSide.Lay,
            Price = Math.Round(1m / (1m - implied), 6),
            Size = Math.Round(liability, 6)
        });

        return prints;
    }

    /// <summary>Nearest rung of the ladder, the probability as it is while there is none.</summary>
    decimal SnapToRung(decimal implied)
    {
        decimal step = LadderStep();
        // Midpoints round away from zero, unlike OnLadder, which rounds down: with a 0.00025 step,
        // 0.434875 goes up to 0.435.
        return step <= 0 ? implied : Math.Round(implied / step, 0, MidpointRounding.AwayFromZero) * step;
    }

    /// <summary>
    /// The order book of a market, in the same levels the stream sends.
    /// </summary>
    /// <returns>Null on failure.</returns>
    public async Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default)
    {
        ApiResponse<SxBook> response = await _rest.FetchBookAsync(marketId, ct);
        if (!response.IsSuccess || response.Data is null)
        {
            Logger.LogWarning("[SX][GetBook] {Market} refused: {Error}", marketId, response.Error);
            return null;
        }

        // No hash in the payload means the one asked.
        if (string.IsNullOrEmpty(response.Data.MarketHash))
            response.Data.MarketHash = marketId;

        SxBook book;
        lock (_bookLock)
        {
            // Keep may refuse the response as not newer, and then the held book is used, so the
            // answer never goes back behind a newer stream version.
            Keep(response.Data);
            book = _books[marketId];
        }

        // The update is built outside the lock from the book reference taken inside it.
        return ToUpdate(book);
    }

    void OnBook(SxBook book)
    {
        bool kept;
        // There is no watched check here: any pushed book newer than the held one is kept and
        // raised.
        lock (_bookLock) kept = Keep(book);
        if (kept) PriceUpdated?.Invoke(ToUpdate(book));
    }

    /// <summary>
    /// Holds the newest book per market, an older or equal version is dropped.
    /// </summary>
    bool Keep(SxBook book)
    {
        string id = book.MarketHash;
        // Versions compare as ordinal strings and a missing version counts as empty; a market's
        // first book is always kept, and an equal version is dropped.
        if (_books.TryGetValue(id, out SxBook? held)
         && string.CompareOrdinal(book.Version ?? "", held.Version ?? "") <= 0)
            return false;

        _books[id] = book;
        return true;
    }

    /// <summary>Every level of both sides, an empty side is marked for its runner.</summary>
    StockPriceUpdate ToUpdate(SxBook book)
    {
        List<StockPriceLevel> levels = [];
        string outcomeOne = SxIds.RunnerId(book.MarketHash, true);
        string outcomeTwo = SxIds.RunnerId(book.MarketHash, false);

        // Each maker level yields a back on its own runner and a lay on the other, so both runners
        // get levels from both sides of the book; IsSnapshot is set, as the update carries the
        // whole book.
        AddLevels(levels, book.OutcomeOne, outcomeOne, outcomeTwo);
        AddLevels(levels, book.OutcomeTwo, outcomeTwo, outcomeOne);

        levels.MarkEmpty(outcomeOne);
        levels.MarkEmpty(outcomeTwo);

        return new StockPriceUpdate
        {
            MarketId = book.MarketHash,
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            IsSnapshot = true,
            Levels = levels
        };
    }

    /// <summary>
    /// A maker offering a side offers it at the rung itself, so a back of the runner
    /// posts at that odds and a lay of the other runner names the same wager.
    /// </summary>
    /// <param name="makerRunner">The runner the maker stakes.</param>
    /// <param name="otherRunner">The same bet seen from the counterparty.</param>
    void AddLevels(List<StockPriceLevel> levels, List<SxBookLevel>? makerLevels, string makerRunner, string otherRunner)
    {
        if (makerLevels is null) return;

        decimal scale = BaseUnitScale();
        foreach (SxBookLevel level in makerLevels)
        {
            decimal implied = level.PercentageOdds / HundredPercent;
            // Levels outside 0 to 1 or without a positive size are skipped. Example at six
            // decimals: odds 40,000,000,000,000,000,000 and size 100,000,000 give a back at 2.5
            // for 100 and a lay of the other runner at 1.666667 for 150.
            if (implied <= 0 || implied >= 1 || level.Size <= 0) continue;

            decimal against = 1 - implied;
            decimal stake = level.Size / scale;
            decimal liability = stake * against / implied;

            levels.Add(new StockPriceLevel
            {
                RunnerId = makerRunner,
                Side = StockSide.Back,
                Price = Math.Round(1m / implied, 6),
                Size = Math.Round(stake, 6)
            });
            levels.Add(new StockPriceLevel
            {
                RunnerId = otherRunner,
                Side = StockSide.Lay,
                Price = Math.Round(1m / against, 6),
                Size = Math.Round(liability, 6)
            });
        }
    }

    /// <summary>The spacing of the ladder SX signs, as a probability, 0 while unknown.</summary>
    decimal LadderStep() => _metadata?.OddsLadderStepSize is { } value && value > 0 ? value / LadderBasis : 0m;

    /// <summary>
    /// The implied probability as SX percentage odds on the grid SX signs.
    /// </summary>
    /// <remarks>
    /// A probability SX accepts off the grid is taken as it is, any other
    /// rounds down to its rung unless it already sits on the rung above.
    /// </remarks>
    /// <returns>The percentage odds, 0 while there is no ladder.</returns>
    internal decimal OnLadder(decimal implied)
    {
        // Probabilities within 0.000001 of 0.001 or 0.999 are sent as those values times 10^20,
        // before the ladder check, so they are accepted even without metadata.
        foreach (decimal exception in LadderExceptions)
            if (Math.Abs(implied - exception) < PriceTolerance)
                return exception * HundredPercent;

        if (_metadata?.OddsLadderStepSize is not { } spacing || spacing <= 0) return 0m;

        // The probability is scaled to ladder units, where the basis 100,000 times the tick 10^15
        // is 10^20: with a spacing of 25, 0.4 is 1600, and 1/2.3 = 0.434783 is 1739.13.
        decimal scaled = implied * LadderBasis / spacing;
        decimal nearest = Math.Round(scaled, 0, MidpointRounding.AwayFromZero);
        decimal floor = Math.Floor(scaled);

        // A value within tolerance of a rung takes that rung, so 0.4 computed as 0.3999999999
        // still gives 1600 rather than 1599; any other value rounds down.
        if (Math.Abs(scaled - nearest) * spacing / LadderBasis < PriceTolerance)
            floor = nearest;

        // Rung times spacing times 10^15 gives percentage odds: 1739 × 25 becomes
        // 43,475,000,000,000,000,000, that is 0.43475, or decimal odds of 2.300173, above the 2.3
        // asked.
        return floor * spacing * LadderTick;
    }

    public BetSxRefusal Refusal { get; private set; }

    /// <remarks>
    /// The API key is checked by reading the proxy wallet, the private key by
    /// comparing its wallet with the account owner.
    /// </remarks>
    public async Task<bool> LoginAsync(CancellationToken ct = default)
    {
        // Refusal is cleared first and set only for definite refusals; a failed read returns false
        // with Refusal still None.
        Refusal = BetSxRefusal.None;
        if (_apiKey == null)
            return Refuse(BetSxRefusal.ApiKeyRefused, "no API key");

        ApiResponse<SxMetadata> warm = await _rest.FetchMetadataAsync(ct);
        if (!warm.IsSuccess || warm.Data is null)
        {
            Logger.LogWarning("[SX][Login] metadata not read: {Error}", warm.Error);
            return false;
        }

        // Metadata is stored before the proxy check, so the ladder, decimals and signing domain
        // are usable even when login fails later.
        _metadata = warm.Data;

        ApiResponse<SxProxy> proxy = await _rest.FetchProxyAsync(ct);
        if (!proxy.IsSuccess || proxy.Data is null)
        {
            // Unauthenticated is the key rejected, the one failure that must not be retried.
            if (proxy.ErrorCode == "UNAUTHORIZED")
                return Refuse(BetSxRefusal.ApiKeyRefused, proxy.Error ?? "unauthorized");

            Logger.LogWarning("[SX][Login] proxy not read: {Error}", proxy.Error);
            return false;
        }

        // A proxy that is not deployed, or has no address, leaves no wallet to trade with.
        if (!proxy.Data.Deployed || string.IsNullOrEmpty(proxy.Data.Address))
            return Refuse(BetSxRefusal.NoWallet, "proxy wallet not deployed");

        // Checked only after the proxy read succeeded, so ApiKeyAccepted tells the caller that
        // just the private key is lacking.
        if (_signerAddress == null)
            return Refuse(BetSxRefusal.ApiKeyAccepted, "the API key is accepted, the private key is missing");

        // The key's wallet must be the account owner.
        string? owner = await AccountOwnerAsync(ct);
        if (owner == null)
        {
            Logger.LogWarning("[SX][Login] the account owner could not be read");
            return false;
        }

        if (!string.Equals(owner, _signerAddress, StringComparison.OrdinalIgnoreCase))
            return Refuse(BetSxRefusal.WrongPrivateKey, $"key wallet {_signerAddress} is not the account owner {owner}");

        // The proxy and the account are set only after every check has passed.
        _proxy = proxy.Data;
        Account = new StockAccount
        {
            Address = _proxy.Address,
            Kind = "Proxy wallet"
        };

        Logger.LogInformation("[SX][Login] proxy={Proxy} owner={Owner} step={Step}",
            _proxy.Address, owner, _metadata.OddsLadderStepSize);
        return true;
    }

    bool Refuse(BetSxRefusal refusal, string reason)
    {
        Refusal = refusal;
        Logger.LogWarning("[SX][Login] refused {Refusal}: {Reason}", refusal, reason);
        return false;
    }

    /// <summary>
    /// The wallet address that owns the account.
    /// </summary>
    /// <remarks>
    /// <para>The user address of a balance row is tried first.</para>
    /// <para>The realtime token carries it as its subject, read only when no balance row did.</para>
    /// </remarks>
    /// <returns>Null when no address could be read.</returns>
    async Task<string?> AccountOwnerAsync(CancellationToken ct)
    {
        ApiResponse<SxBalances> balances = await _rest.FetchBalancesAsync(ct);
        // The first balance row with a user address wins, whatever its token.
        if (balances.IsSuccess && balances.Data?.Balances is { } rows)
            foreach (SxBalance row in rows)
                if (!string.IsNullOrEmpty(row.UserAddress)) return row.UserAddress;

        ApiResponse<string> token = await _rest.FetchRealtimeTokenAsync(ct);
        if (!token.IsSuccess || token.Data == null) return null;

        // The subject is read from the token as it is; null when the token read fails.
        return SxJwt.Subject(token.Data);
    }

    /// <summary>
    /// Subscribes to the order books of the markets and publishes their current books.
    /// </summary>
    /// <remarks>The books are read again on every reconnect.</remarks>
    public async Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        // The stream is opened first, so a failed connect throws before any market is marked
        // watched.
        BetSxStreamClient stream = await OpenStreamAsync(ct);

        // TryAdd keeps the last known status of markets that are already watched.
        lock (_bookLock)
            foreach (string id in marketIds)
                _watched.TryAdd(id, null);

        foreach (string marketId in marketIds)
            stream.SubscribeBook(marketId);

        Logger.LogInformation("[SX][SubscribeMarkets] {Count} markets", marketIds.Count);

        // Each book is read after subscribing and raised even when a push got there first, in
        // which case the held newer book is raised; a failed read is logged and skipped.
        foreach (string marketId in marketIds)
            if (await GetBookAsync(marketId, ct) is { } book)
                PriceUpdated?.Invoke(book);
    }

    void OnMarkets(List<SxMarket> markets)
    {
        foreach (SxMarket market in markets)
        {
            if (market.MarketHash is not { } id) continue;

            SxMarketStatus? previous;
            lock (_bookLock)
            {
                // Never watched, nothing is answered here.
                if (!_watched.TryGetValue(id, out previous)) continue;

                _watched[id] = market.Status;
            }

            BetSxMarketInfo info = market.ToMarketInfo();
            // The status is logged only when it changes, but a state and in-play update is raised
            // on every push.
            if (previous != market.Status)
                Logger.LogInformation("[SX][OnMarkets] {Market} {Previous} -> {Status} inPlay={InPlay}",
                    id, previous?.ToString() ?? "unknown", market.Status, info.InPlay);

            PriceUpdated?.Invoke(new StockPriceUpdate
            {
                MarketId = id,
                ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                State = info.State,
                InPlay = info.InPlay
            });
        }
    }

    /// <summary>One websocket for the stock, market books and the account, opening once.</summary>
    async Task<BetSxStreamClient> OpenStreamAsync(CancellationToken ct)
    {
        await _streamGate.WaitAsync(ct);
        try
        {
            // A stream marked open is returned without another connect call.
            if (_stream is { } live && _streamOpen) return live;

            // Handlers and subscriptions are attached once, when the client is built; later calls
            // only connect it again.
            if (_stream is null)
            {
                _stream = new BetSxStreamClient(
                    new FastWebOptions
                    {
                        Uri = UseSandbox
                            ? "wss://realtime.toronto.sx.bet/connection/websocket"
                            : "wss://realtime.sx.bet/connection/websocket",
                        Logger = new FastWebLogger(
                            "[SX WS] ",
                            WriteSocketInfo,
                            WriteSocketError,
                            LogRaw)
                    },
                    _rest);
                _stream.StatusChanged += OnSocketStatus;

                // Only repeat connects reseed.
                _stream.Connected += OnStreamConnected;
                _stream.BookUpdated += OnBook;
                _stream.OrderUpdated += OnOrder;
                _stream.FillUpdated += OnFill;
                _stream.MarketsChanged += OnMarkets;
                _stream.SubscribeMarketChanges();

                _stream.TradePublished += OnPublicTrade;
                _stream.ScoreChanged += OnScore;
                _stream.SubscribePublicTrades();

                // The account channels are joined only with a signer, so without one no order or
                // fill pushes arrive.
                if (_signerAddress != null)
                    _stream.SubscribeAccount(_signerAddress);
            }

            // A failed connect throws but keeps the built stream, so the next call connects it
            // again without adding handlers twice.
            _streamOpen = await _stream.ConnectAsync();
            Logger.LogInformation("[SX][OpenStream] connected={Connected}", _streamOpen);
            if (!_streamOpen)
                throw new InvalidOperationException("SX stream did not connect.");

            return _stream;
        }
        finally
        {
            _streamGate.Release();
        }
    }

    /// <remarks>Only the link is set and raised here, the supervisor answers a drop.</remarks>
    void OnSocketStatus(FastWebStatus status)
    {
        StockLink previous = Link;
        StockLink current = StockLink.Off;

        // Disconnected gives Lost; Connected turns Off into On but leaves Lost as it is; any other
        // status gives Off. Only a change is logged and raised.
        if (status == FastWebStatus.Disconnected) current = StockLink.Lost;
        else if (status == FastWebStatus.Connected) current = previous == StockLink.Off ? StockLink.On : previous;

        if (current == previous) return;

        Logger.LogInformation("[SX][OnSocketStatus] socket {Status}: {From} -> {To}", status, previous, current);
        Link = current;
        LinkChanged?.Invoke(current);
    }

    /// <summary>Cycles the websocket, the supervising machine asks.</summary>
    internal async Task ReconnectStreamAsync()
    {
        // Does nothing before the stream has been built.
        if (_stream is { } stream)
            await stream.TriggerReconnectAsync();
    }

    /// <summary>Counts connects, every one after the first reseeds.</summary>
    void OnStreamConnected()
    {
        int count = Interlocked.Increment(ref _connects);
        // The first connect does no reseed; on it, SubscribeMarketsAsync and SubscribeGamesAsync
        // read their own snapshots.
        if (count == 1) return;

        Logger.LogInformation("[SX][OnStreamConnected] reconnect #{Count}, reseeding", count - 1);
        // The reseed runs without being awaited; its own catch logs any failure.
        _ = ReseedAsync();
    }

    /// <summary>Every watched book, the open orders and the latest fills, over rest.</summary>
    async Task ReseedAsync()
    {
        try
        {
            // Pushes lost while down are not replayed, so everything is read again.
            List<string> watched;
            // The ids are copied under the lock, so the loop below can await without holding it.
            lock (_bookLock) watched = [.. _watched.Keys];

            foreach (string marketId in watched)
                if (await GetBookAsync(marketId) is { } book)
                    PriceUpdated?.Invoke(book);

            int open = 0;
            string? key = null;
            for (int page = 0; page < MaxPages; page++)
            {
                // Open orders are raised through OnOrder, page by page, up to 100 pages.
                ApiResponse<SxOrdersPage> response = await _rest.FetchOpenOrdersAsync(key);
                if (!response.IsSuccess || response.Data is null)
                {
                    Logger.LogWarning("[SX][Reseed] open orders not read: {Error}", response.Error);
                    break;
                }

                foreach (SxOrder order in response.Data.Orders ?? [])
                {
                    OnOrder(order);
                    open++;
                }

                key = response.Data.NextKey;
                if (string.IsNullOrEmpty(key)) break;
            }

            // Only the first page of 50 fills is read, so older fills made while the stream was
            // down are not raised.
            ApiResponse<SxFillsPage> fills = await _rest.FetchFillsAsync(FillsPage, null);
            int filled = 0;
            if (fills is { IsSuccess: true, Data: { } fillsPage })
            {
                foreach (SxFill fill in fillsPage.Fills ?? [])
                {
                    OnFill(fill);
                    filled++;
                }
            }
            else
            {
                Logger.LogWarning("[SX][Reseed] fills not read: {Error}", fills.Error);
            }

            Logger.LogInformation("[SX][Reseed] {Books} books, {Open} open orders, {Fills} fills",
                watched.Count, open, filled);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "[SX][Reseed] failed");
        }
    }

    void WriteSocketInfo(string message)
    {
        Logger.LogInformation("{Message}", message);
    }

    void WriteSocketError(string message, Exception? exception)
    {
        Logger.LogError(exception, "{Message}", message);
    }

    /// <returns>
    /// Every tennis match starting within the lead whose open match winner market
    /// has traded at least the minimum volume.
    /// </returns>
    public async Task<IReadOnlyList<StockMarket>> GetTennisMatchesAsync(decimal minVolume, TimeSpan lead, CancellationToken ct = default)
    {
        // Events come from the tennis listing after the stale filter; an event without a start
        // time passes the lead check.
        DateTimeOffset until = DateTimeOffset.UtcNow + lead;

        IReadOnlyList<BetSxEventInfo> events = await GetEventsAsync(
            new BetSxBrowse { SportId = TennisSportId, MainLinesOnly = true }, ct);

        List<StockMarket> markets = [];
        foreach (BetSxEventInfo e in events)
        {
            // Example: with a lead of 2 hours at 10:00 UTC, a match at 11:30 is kept and one at
            // 12:30 is skipped; matches already started are kept too.
            if (e.StartAt is { } begins && begins > until) continue;

            BetSxMarketInfo? winner = null;
            // The first open match-winner market of the event is the one checked.
            foreach (BetSxMarketInfo market in e.Markets)
                if (market.MarketType == MatchWinnerType && market.State == StockMarketState.Open)
                {
                    winner = market;
                    break;
                }

            if (winner is null) continue;

            // One volume read is made per candidate event; a market without trades counts 0 and
            // passes only when minVolume is 0 or less.
            IReadOnlyDictionary<string, decimal> volumes = await GetEventVolumesAsync(e.Id, ct);
            volumes.TryGetValue(winner.Id, out decimal volume);
            if (volume < minVolume) continue;

            // The market is read again by hash, to get a full market with its event.
            StockMarket? match = await GetMarketAsync(winner.Id, ct);
            if (match is not null) markets.Add(match);
        }

        Logger.LogInformation("[SX][GetTennisMatches] {Count} matches of {Events} from {Min} volume",
            markets.Count, events.Count, minVolume);
        return markets;
    }

    /// <summary>One market with its event, read by its market hash.</summary>
    /// <param name="marketId">The market hash, anything else answers null.</param>
    public async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
    {
        if (!marketId.IsMarketHash()) return null;

        string[] one = [marketId];

        ApiResponse<List<SxMarket>> response = await _rest.FetchMarketsByHashAsync(one, ct);
        SxMarket? market = response.Data?.FirstOrDefault();

        // The event is built from the same row, so the row needs an event id as well as a hash.
        if (!response.IsSuccess || market?.MarketHash is null || market.SportXEventId is null)
            return null;

        return ToStockMarket(market, ToStockEvent(market));
    }

    /// <summary>The most recent trades of the account, on any market.</summary>
    /// <remarks>The account's own fills are read, up to the limit.</remarks>
    public async Task<IReadOnlyList<StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default)
    {
        List<SxFill> fills = [];
        string? key = null;
        // Pages of 50 are read until the limit is reached, the keys run out or a read fails; a
        // limit of 0 or less reads nothing, and fills past the limit in the last page are dropped.
        while (fills.Count < limit)
        {
            ApiResponse<SxFillsPage> response = await _rest.FetchFillsAsync(FillsPage, key, ct);
            if (!response.IsSuccess || response.Data is null)
            {
                Logger.LogWarning("[SX][GetTradeHistory] fills not read: {Error}", response.Error);
                break;
            }

            foreach (SxFill fill in response.Data.Fills ?? [])
                if (fills.Count < limit) fills.Add(fill);

            key = response.Data.NextKey;
            if (string.IsNullOrEmpty(key)) break;
        }

        List<StockTrade> trades = new(fills.Count);
        // Filtering by ToTrade happens after the limit, so fewer trades than the limit can come
        // back.
        foreach (SxFill fill in fills)
            if (ToTrade(fill) is { } trade) trades.Add(trade);

        Logger.LogInformation("[SX][GetTradeHistory] {Count} fills", trades.Count);
        return trades;
    }

    /// <returns>Null when the fill carries no real trade.</returns>
    StockTrade? ToTrade(SxFill fill)
    {
        // Unlike ToTradeUpdate, this also needs a market hash and an order id, and it keeps the
        // time as a DateTimeOffset.
        if (fill is not { MatchId: not null, MarketHash: not null, IsParlay: false }
         || fill.Status == SxFillStatus.Failed
         || fill.OrderId is null
         || fill.CreatedAt is not { } at)
            return null;

        return new StockTrade
        {
            TradeId = fill.MatchId,
            OrderId = fill.OrderId,
            MarketId = fill.MarketHash,
            RunnerId = SxIds.RunnerId(fill.MarketHash, fill.IsBettingOutcomeOne),
            Side = StockSide.Back, // SX signs no side.
            Price = SxOdds.Price(fill.FillOdds),
            Size = fill.FillAmount / BaseUnitScale(),
            Fee = FeeOf(fill),
            IsMaker = fill.IsMaker,
            MatchedAt = at
        };
    }

    /// <summary>
    /// The explicit interface member hands out the base class's custom order id.
    /// </summary>
    string IStock.GetCustomOrderId() => base.GetCustomOrderId();
}
