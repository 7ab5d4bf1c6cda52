/*
 * Core of a prediction-market stock adapter. It builds the REST clients once credentials arrive,
 * opens a shared sports socket on the first game subscription, and raises price, order, fill, game
 * and link events to subscribers. Game updates take two paths: each new game id is looked up once
 * over Gamma to learn if it is tennis, and later socket messages go either to the tennis converter
 * or to a generic score update. The sports registry, navigation tags and related tags are each
 * fetched once and then served from fields. Event browsing pages by offset until a short page or
 * the page cap is reached.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;

using Microsoft.Extensions.Logging;

using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

using GalmeLia.Net.Models;
using GalmeLia.Net.Sockets.Models;

using Polymarket.Net;
using Polymarket.Net.Api.Models;
using Polymarket.Stock.Account;
using Polymarket.Stock.Browse;
using Polymarket.Stock.Games;
using Polymarket.Stock.Market;
using Polymarket.Stock.Stream;

namespace Polymarket.Stock;

public sealed partial class PolymarketStock : BetStock, IStock, IDisposable
{
    #region Streams

    public event Action<StockPriceUpdate>? PriceUpdated;

    public event Action<StockOrderUpdate>? OrderUpdated;

    public event Action<StockFillUpdate>? FillUpdated;

    public event Action<StockGameUpdate>? GameUpdated;

    /// <summary>
    /// Raised only by OnSocketStatus, and only when the computed link state differs from Link.
    /// </summary>
    public event Action<StockLink>? LinkChanged;

    #endregion

    #region Props

    /// <summary>
    /// Starts as Live before any socket has reported a status.
    /// </summary>
    public StockLink Link { get; private set; } = StockLink.Live;

    public StockType Type => StockType.Polymarket;

    #endregion

    #region Fields

    private PolyNetwork _network = PolyNetwork.Mainnet;

    private readonly Dictionary<string, bool> _allowanceRefresh = new(StringComparer.Ordinal);

    private readonly Lock _allowanceLock = new();

    private readonly SemaphoreSlim _balanceGate = new(1, 1);

    private IReadOnlyList<StockBalance> _lastBalances = [];

    private readonly Dictionary<string, List<string>> _relatedTags = [];

    private readonly object _sportsLock = new();

    /// <summary>
    /// Game id to whether Gamma reported it as tennis. An id is absent until its check finishes, so
    /// messages arriving earlier take the generic path.
    /// </summary>
    private readonly ConcurrentDictionary<string, bool> _tennisGames = new();

    private readonly object _eventLock = new();

    private readonly Dictionary<string, MarketTerms> _terms = [];

    private readonly Dictionary<string, DateTimeOffset> _termsMissed = [];

    private readonly Dictionary<string, ClobMarket> _clobMarkets = [];

    private readonly object _streamLock = new();

    private readonly object _bookLock = new();

    private readonly Dictionary<string, string> _tokenToCondition = [];

    private readonly Dictionary<string, List<string>> _conditionTokens = [];

    private readonly Dictionary<string, TokenBook> _books = [];

    private int _accountType = PolyAccountKinds.DepositWallet;

    private readonly Lock _userStreamLock = new();

    #endregion

    #region REST Public API

    /// <summary>
    /// One-shot: once _gamma exists a second call throws. Empty apiKey or walletId is stored as
    /// null, and the network is chosen from UseSandbox as it stands at this call.
    /// </summary>
    public override void SetCredentials(string appId, string apiKey, string walletId)
    {
        if (_gamma is not null)
            throw new InvalidOperationException("Credentials are already set for this stock instance.");

        _privateKey = string.IsNullOrEmpty(apiKey) ? null : apiKey;

        _funder = string.IsNullOrEmpty(walletId) ? null : walletId;

        // The app id is matched case-insensitively against the session id to select session login.
        _isSessionLogin = string.Equals(appId, SessionAppId, StringComparison.OrdinalIgnoreCase);

        _network = PolyNetwork.For(UseSandbox);

        // Only the Gamma client gets automatic gzip decompression; the other three use a default
        // HttpClient.
        var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };

        _gamma = new PolymarketGammaClient(new HttpClient(handler), "https://gamma-api.polymarket.com", Logger, BrowseTimeout);

        _clob = new PolymarketClobClient(new HttpClient(), "https://clob.polymarket.com", Logger);

        _data = new PolymarketDataClient(new HttpClient(), "https://data-api.polymarket.com", Logger);

        _relayer = new PolymarketRelayerClient(new HttpClient(), "https://relayer-v2.polymarket.com", Logger);

        _relayer.LogRaw = _clob.LogRaw = _data.LogRaw = _gamma.LogRaw = LogRaw;
    }

    /// <summary>
    /// Returns at once; tennis checks run detached. Ids already classified are skipped, and empty
    /// ids are watched but never checked. The same id repeated in one call can start two checks,
    /// because the map is filled only after each fetch.
    /// </summary>
    public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default)
    {
        var snapshot = EnsureSportsStream();

        snapshot.Watch(gameIds);

        foreach (var id in gameIds)
            if (id.Length > 0 && !_tennisGames.ContainsKey(id))
                _ = CheckTennisAsync(id, ct);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Relies on SetCredentials having created _gamma. Cancellation is swallowed and other errors
    /// are only logged. On a failed or empty fetch the id stays unrecorded, so a later subscribe
    /// retries it. Only the first returned event decides the type.
    /// </summary>
    private async Task CheckTennisAsync(string gameId, CancellationToken ct)
    {
        try
        {
            var result = await _gamma!.FetchEventsByGameAsync(gameId, ct);

            if (!result.IsSuccess || result.Data is not { Count: > 0 } events)
            {
                Logger.LogWarning("[PM][CheckTennis] {Game} not read from Gamma", gameId);

                return;
            }

            var evt = events[0];

            var tennis = PolyTennisGames.IsTennis(evt);

            _tennisGames[gameId] = tennis;

            Logger.LogInformation("[PM][CheckTennis] {Game} tennis={Tennis} score={Score} period={Period}", gameId, tennis, evt.Score, evt.Period);

            // A tennis game gets an initial update built from the REST event before any socket
            // message arrives.
            if (tennis)
                GameUpdated?.Invoke(PolyTennisGames.ToTennisUpdate(evt, gameId));
        }
        catch (OperationCanceledException) { }
        catch (Exception ex)
        {
            Logger.LogError(ex, "[PM][CheckTennis] {Game} failed", gameId);
        }
    }

    /// <summary>
    /// Creates the socket at most once under _sportsLock. The handler is attached before the
    /// connect starts, and the connect is not awaited, so callers get the client while it may still
    /// be connecting. Heartbeats are disabled for this socket.
    /// </summary>
    private PolymarketSportsStreamClient EnsureSportsStream()
    {
        lock (_sportsLock)
        {
            if (_sportsStream is not null)
                return _sportsStream;

            var options = new FastWebOptions
            {
                Uri = SportsStreamUri,
                HeartbeatOptions = new FastWebHeartbeatOptions { Enabled = false },
                Logger = new FastWebLogger("[Polymarket sports WS] ",
                    message => Logger.LogInformation("{Message}", message),
                    (message, ex) => Logger.LogError(ex, "{Message}", message), LogRaw)
            };

            var snapshot = new PolymarketSportsStreamClient(options);

            snapshot.GameReceived += OnSportsGame;

            _sportsStream = snapshot;

            _ = snapshot.ConnectAsync();

            return snapshot;
        }
    }

    private void OnSportsGame(PolySportsMessage m)
    {
        // GameId wins when non-empty, else MetadataGameId; a message with neither is dropped.
        var gameId = m.GameId is { Length: > 0 } id ? id : m.MetadataGameId;

        if (gameId is not { Length: > 0 })
            return;

        if (_tennisGames.TryGetValue(gameId, out var tennis) && tennis)
        {
            Logger.LogDebug("[PM][OnSportsGame] {Game} tennis score={Score} period={Period} live={Live} ended={Ended}", gameId, m.Score, m.Period, m.Live, m.Ended);

            GameUpdated?.Invoke(PolyTennisGames.ToTennisUpdate(m, gameId));

            return;
        }

        var (home, away) = PolyScores.Split(m.Score);

        Logger.LogDebug("ACT Game {Game} {Home} {Score} {Away} period={Period} elapsed={Elapsed} live={Live} ended={Ended} sport={Sport}", gameId, m.HomeTeam, m.Score, m.AwayTeam, m.Period, m.Elapsed, m.Live, m.Ended, m.EventState?.Type);

        // Empty Score, Period and Elapsed become null, missing Live and Ended become false, and
        // FinishedAt falls back to FinishedTimestamp.
        GameUpdated?.Invoke(new StockGameUpdate
        {
            GameId = gameId,
            Score = m.Score is { Length: > 0 } ? m.Score : null,
            Sport = m.EventState?.Type,
            League = m.League,
            HomeTeam = m.HomeTeam,
            AwayTeam = m.AwayTeam,
            HomeScore = home,
            AwayScore = away,
            Period = m.Period is { Length: > 0 } ? m.Period : null,
            Elapsed = m.Elapsed is { Length: > 0 } ? m.Elapsed : null,
            IsLive = m.Live ?? false,
            HasEnded = m.Ended ?? false,
            FinishedAt = m.FinishedAt ?? m.FinishedTimestamp
        });
    }

    #endregion

    #region Registry

    /// <summary>
    /// Groups sports into leagues and caches the result in _registry. Tags are counted across
    /// sports, and tags shared by at least MinLeaguesPerSport rows become primary. Each sport is
    /// named after its most shared primary tag, and its other tags map to that league. With a
    /// threshold of 2, rows "1,100" and "1,101" make tag 1 primary, and 100 and 101 become leagues
    /// named "1". A sport with no primary tag has each of its tags promoted to primary with an
    /// empty name.
    /// </summary>
    private async Task<(HashSet<string> TagIds, Dictionary<string, League> League)> SportsRegistryAsync(CancellationToken ct)
    {
        if (_registry is { } cached)
            return cached;

        // A failed fetch has null Data, so an empty registry is built and cached.
        var rows = (await _gamma!.FetchSportsAsync(ct)).Data ?? [];

        // Rows need a primary tag id and a name; the sports and games tags are removed, and sports
        // left with no tags are dropped.
        List<(string Slug, string Country, string Image, List<string> Tags)> sports =

        [
            .. rows.Where(row => row.PrimaryTagId.HasValue && row.Name is { Length: > 0 })

                   .Select(row => (row.Name!, PolyCountries.FromResolution(row.Resolution), row.Image, Tags: (row.Tags ?? string.Empty)
                       
                       .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                       
                       .Where(t => t is not (SportsTagId or PolyScopes.GamesTagId)).ToList()))

                   .Where(row => row.Tags.Count > 0)
        ];

        var seen = new Dictionary<string, int>();

        foreach (var sport in sports)
            foreach (var tag in sport.Tags)
                seen[tag] = seen.GetValueOrDefault(tag) + 1;

        var primary = seen.Where(t => t.Value >= MinLeaguesPerSport).Select(t => t.Key).ToHashSet();

        var map = new Dictionary<string, League>();

        foreach (var (slug, country, image, tags) in sports)
        {
            var name = tags.Where(primary.Contains).OrderByDescending(t => seen[t]).FirstOrDefault();

            var others = tags.Where(t => t != name).ToList();

            if (name is null)
            {
                foreach (var tag in others)
                {
                    primary.Add(tag);

                    map[tag] = new League(slug, string.Empty, country, image);
                }

                continue;
            }

            foreach (var tag in others)
                map[tag] = new League(slug, name, country, image);
        }

        return (_registry = (primary, map)).Value;
    }

    /// <summary>
    /// Category ids are computed once and cached in _navTagIds.
    /// </summary>
    private async Task<HashSet<string>> NavTagIdsAsync(CancellationToken ct)
    {
        if (_navTagIds is { } cached)
            return cached;

        var tags = await GetCategoriesAsync(ct);

        return _navTagIds = tags.Select(c => c.Id).ToHashSet();
    }

    /// <summary>
    /// Cached per slug, empty lists included. Ids are kept in first-seen order, with nulls, the
    /// games tag and duplicates removed.
    /// </summary>
    private async Task<List<string>> CategoryGroupsAsync(string slug, CancellationToken ct)
    {
        if (_relatedTags.TryGetValue(slug, out var cached))
            return cached;

        var rows = (await _gamma!.FetchRelatedTagsAsync(slug, ct)).Data ?? [];

        List<string> ids = [];

        foreach (var row in rows)
        {
            var id = row.Id;

            if (id is null || id == PolyScopes.GamesTagId || ids.Contains(id))
                continue;

            ids.Add(id);
        }

        return _relatedTags[slug] = ids;
    }

    #endregion

    #region Event Discovery

    /// <summary>
    /// The caller has already fetched the first page. A short first page ends the scan; otherwise
    /// up to Pages-1 further pages follow. With Limit 50 and Pages 3, offsets 50 and 100 are
    /// requested, stopping early on any page under 50.
    /// </summary>
    private async Task<List<GammaEvent>> ScanEventsAsync(StockMarketFilter filter, string tag, PolyBrowse browse, List<GammaEvent> first, CancellationToken ct)
    {
        var pageSize = Math.Clamp(filter.Limit, 1, SeriesPageSize);
        var events = new List<GammaEvent>(first);

        if (first.Count < pageSize)
            return events;

        var limit = Math.Clamp(browse.Pages, 1, PolyBrowse.MaxPages);
        var page = 1;

        while (page < limit)
        {
            var more = await FetchEventsAsync(filter, tag, browse, (page) * pageSize, ct);

            events.AddRange(more);

            if (more.Count < pageSize) break;

            page++;
        }

        return events;
    }

    /// <summary>
    /// A page token that parses as an integer is the base offset, otherwise 0, and skip is added to
    /// it. Any Gamma failure throws InvalidOperationException carrying Gamma's error text.
    /// </summary>
    private async Task<List<GammaEvent>> FetchEventsAsync(StockMarketFilter filter, string tag, PolyBrowse browse, int skip, CancellationToken ct)
    {
        var (key, ascending) = PolySorts.Wire(browse.Sort);

        var limit = Math.Clamp(filter.Limit, 1, SeriesPageSize);

        var offset = (int.TryParse(filter.PageToken, out var start) ? start : 0) + skip;

        List<(string Key, string Value)> query = [("limit", limit.ToString()), ("offset", offset.ToString()), ("order", key), ("ascending", ascending ? "true" : "false")];

        if (!filter.IncludeClosed)
            query.Add(("closed", "false"));

        // All() is true for an empty string, so an empty tag counts as numeric; the checks below
        // guard against that.
        var numeric = tag.All(char.IsDigit);

        if (!string.IsNullOrEmpty(tag))
            query.Add((numeric ? "tag_id" : "tag_slug", tag));

        // A numeric tag already uses tag_id, so the games filter is sent as a slug; otherwise it
        // is sent as the games tag id. Futures exclude the games tag instead.
        if (browse.Scope == PolyScope.Matches)
            query.Add(numeric && !string.IsNullOrEmpty(tag) ? ("tag_slug", PolyScopes.GamesTagSlug) : ("tag_id", PolyScopes.GamesTagId));
        else if (browse.Scope == PolyScope.Futures)
            query.Add(("exclude_tag_id", PolyScopes.GamesTagId));

        foreach (var (k, v) in PolyDateWindows.Wire(browse.Dates))
            query.Add((k, v));

        if (filter.From is { } low)
            query.Add(("start_date_min", low.UtcDateTime.ToString("o")));

        var result = await _gamma!.FetchEventsAsync(query, ct);

        return result.IsSuccess ? result.Data ?? [] : throw new InvalidOperationException(result.Error ?? "Failed to load events");
    }

    /// <summary>
    /// Games are merged before mapping. The upper date bound is compared in Unix milliseconds and
    /// keeps nodes with no start time.
    /// </summary>
    private List<StockNode> ToEventNodes(List<GammaEvent> events, StockMarketFilter filter)
    {
        var nodes = events.MergeGames().Select(x => ToNode(x, filter));

        if (filter.To is { } high)
            nodes = nodes.Where(n => n.StartAt == null || n.StartAt <= high.ToUnixTimeMilliseconds());

        if (filter.InPlayOnly)
            nodes = nodes.Where(static n => n.InPlay);

        return nodes.ToList();
    }

    #endregion

    #region Stream Capabilities

    /// <summary>
    /// Every order capability is reported as supported.
    /// </summary>
    public bool Supports(StockOrderCapability capability) => true;

    /// <summary>
    /// Only Orders, OrderEvents and Accounts are supported; unlisted capabilities fall to false.
    /// </summary>
    public bool Supports(StockCapability capability) => capability switch
    {
        StockCapability.Executes => false,
        StockCapability.Allowance => false,
        StockCapability.Orders => true,
        StockCapability.OrderEvents => true,
        StockCapability.Accounts => true,
        _ => false
    };

    #endregion

    #region Stream Status

    /// <summary>
    /// Link is shared by all channels, so the last status reported by any channel sets it.
    /// Connected means Live, and any status other than Connected or Connecting means Offline.
    /// </summary>
    private void OnSocketStatus(FastWebStatus status, string channel)
    {
        var previous = Link;

        var current = status switch
        {
            FastWebStatus.Connected => StockLink.Live,

            // A reconnect attempt (the socket connecting) shows as Degraded only when the link was down.
            FastWebStatus.Connecting => previous is StockLink.Offline ? StockLink.Degraded : previous,

            _ => StockLink.Offline
        };

        // Unchanged states neither log nor raise LinkChanged.
        if (current == previous) return;

        Logger.LogInformation("LINK {Stock} {Channel} socket {Status}: {From} -> {To}", "Polymarket", channel, status, previous, current);

        Link = current;

        LinkChanged?.Invoke(current);
    }

    #endregion

    #region Stream Events

    /// <summary>
    /// Interface subscriptions forward to the public events, so both views share one delegate list.
    /// </summary>
    event Action<StockPriceUpdate> IStock.PriceUpdated { add => PriceUpdated += value; remove => PriceUpdated -= value; }

    event Action<StockOrderUpdate> IStock.OrderUpdated { add => OrderUpdated += value; remove => OrderUpdated -= value; }

    event Action<StockFillUpdate> IStock.FillUpdated { add => FillUpdated += value; remove => FillUpdated -= value; }

    event Action<StockGameUpdate> IStock.GameUpdated { add => GameUpdated += value; remove => GameUpdated -= value; }

    #endregion

    #region IDisposable

    /// <summary>
    /// Cancels the balance watch, then disposes and clears each socket under the lock that guards
    /// its creation.
    /// </summary>
    public void Dispose()
    {
        _balanceWatch?.Cancel();

        lock (_streamLock)
        {
            _stream?.Dispose();

            _stream = null;
        }

        using (_userStreamLock.EnterScope())
        {
            _userStream?.Dispose();

            _userStream = null;
        }

        lock (_sportsLock)
        {
            _sportsStream?.Dispose();

            _sportsStream = null;
        }
    }

    #endregion
}
