/*
 * Wraps the exchange's REST endpoints on top of RestClientBase, holding a bearer session and
 * unwrapping each response envelope into one item or a list. StartSessionAsync logs in, keeps the
 * login request and passes the session to Accept, which stores both tokens, works out RenewAt and
 * raises AccessTokenChanged. PrepareAuthAsync renews once RenewAt has passed and RenewAuthAsync
 * renews on demand; both go through RenewSessionAsync, which lets one caller at a time try the
 * refresh token and then fall back to logging in again with the kept request. ApplyAuth adds the
 * current token to requests, and ParseError reads the service's two error body shapes.
 */
using System.Net.Http.Headers;
using System.Text.Json;
using SyvoBex.Net.Api;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using System.Linq;

namespace SyvoBex.Net;

public sealed class BetDexRestClient : RestClientBase
{
    /// <summary>
    /// Base addresses a caller can pass as baseUri; nothing in this class chooses between them.
    /// </summary>
    public const string SandboxUri = "https://sandbox.api.btdx.io/";
    public const string ProdUri = "https://prod.api.btdx.io/";

    /// <summary>
    /// Current bearer token, or null when none is held. SetAccessToken, UseAccessToken and Accept
    /// replace it, and RenewSessionAsync compares it to detect a rotation made by another caller.
    /// </summary>
    private string? _accessToken;
    /// <summary>
    /// Refresh token and its expiry. Accept keeps the earlier values when a new session omits them,
    /// and RenewSessionAsync treats a null expiry as still valid.
    /// </summary>
    private string? _refreshToken;
    private DateTimeOffset? _refreshExpiresAt;
    /// <summary>
    /// Login request from the last successful StartSessionAsync. RenewSessionAsync repeats it and
    /// returns false while it is null, so a token given only through SetAccessToken or
    /// UseAccessToken is never renewed here.
    /// </summary>
    private CreateSessionRequest? _login;

    /// <summary>Fires with the new access token whenever a session is created
    /// or refreshed.</summary>
    public event Action<string>? AccessTokenChanged;

    /// When the held access token expires; set after every create/refresh.
    public DateTimeOffset? AccessExpiresAt { get; private set; }

    /// Earliest moment the token should be replaced: <see cref="RenewAhead"/>
    /// before expiry, or a quarter of the remaining lifetime before it when
    /// that is shorter.
    public DateTimeOffset? RenewAt { get; private set; }

    // Serialises renewals so concurrent callers don't rotate the token twice.
    private readonly SemaphoreSlim _renewGate = new(1, 1);
    private static readonly TimeSpan RenewAhead = TimeSpan.FromMinutes(2);

    public BetDexRestClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout)
    {
    }

    /// <summary>
    /// Supplies the generated JSON context as the resolver for request and response bodies.
    /// </summary>
    protected override System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver TypeInfoResolver => BetDexJsonContext.Default;

    /// <summary>
    /// Replaces the token without raising AccessTokenChanged or touching the expiries, RenewAt or
    /// the kept login; UseAccessToken differs only in notifying listeners.
    /// </summary>
    public void SetAccessToken(string token) => _accessToken = token;

    /// The held refresh token and its expiry, so a caller can keep the session between runs.
    public string? RefreshToken => _refreshToken;
    public DateTimeOffset? RefreshExpiresAt => _refreshExpiresAt;

    /// Takes a token kept from an earlier session and hands it on to the stream.
    public void UseAccessToken(string token)
    {
        _accessToken = token;
        AccessTokenChanged?.Invoke(token);
    }

    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // A null or empty token leaves the Authorization header unset, so the request goes out
        // without credentials.
        if (!string.IsNullOrEmpty(_accessToken))
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);
    }

    /// Surfaces BetDEX's error bodies: domain failures carry a title and
    /// details, platform ones an errorCode.
    protected override (string Error, string Detail)? ParseError(string body, System.Net.HttpStatusCode status)
    {
        // Null is returned for a blank body, unparsable text, JSON that is not an object, and an
        // object with neither a non-empty title nor a non-empty errorCode.
        if (string.IsNullOrWhiteSpace(body))
            return null;

        try
        {
            using var doc = JsonDocument.Parse(body);
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
                return null;

            if (root.TryGetProperty("title", out var title) &&
                title.GetString() is { Length: > 0 } t)
            {
                string? details = null;
                if (root.TryGetProperty("details", out var dets) && dets.ValueKind == JsonValueKind.Array)
                    details = string.Join("; ", dets.EnumerateArray().Select(e => e.GetString())
                        .Where(x => !string.IsNullOrEmpty(x)));
                // The first item is the full message and the second the short form. Title "Bad
                // request" with details ["a", "", "b"] gives ("Bad request: a; b", "Bad request"),
                // since empty entries are dropped before the join.
                return (string.IsNullOrWhiteSpace(details) ? t : $"{t}: {details}", t);
            }

            if (root.TryGetProperty("errorCode", out var code) &&
                code.GetString() is { Length: > 0 } c)
            {
                // errorMessage is optional: code "X" with message "m" gives ("X: m", "X"), and
                // without a message ("X", "X").
                string? msg = root.TryGetProperty("errorMessage", out var msgEl) ? msgEl.GetString() : null;
                return (string.IsNullOrWhiteSpace(msg) ? c : $"{c}: {msg}", c);
            }
        }
        catch (JsonException)
        {
            // Not JSON; let the caller fall back to the raw body.
        }
        return null;
    }

    // Session calls go unauthenticated: renewal makes them while it holds its gate, so they must not
    // prepare or renew auth themselves.
    public async Task<ApiResponse<Session>> CreateSessionAsync(CreateSessionRequest req, CancellationToken ct = default)
    {
        // A successful reply whose envelope holds no session becomes a failure reading "No session
        // in response".
        var r = await SendAsync<SessionResponse>(HttpMethod.Post, "/sessions", req, auth: false, ct: ct);
        return First(r, x => x.Sessions, "session");
    }

    public async Task<ApiResponse<Session>> RefreshSessionAsync(RefreshSessionRequest req, CancellationToken ct = default)
    {
        // Like CreateSessionAsync, this returns the session without storing it; only Accept
        // changes the held tokens.
        var r = await SendAsync<SessionResponse>(HttpMethod.Post, "/sessions/refresh", req, auth: false, ct: ct);
        return First(r, x => x.Sessions, "session");
    }

    /// Creates a session and starts holding it for <see cref="RenewSessionAsync"/>.
    public async Task<ApiResponse<Session>> StartSessionAsync(CreateSessionRequest req, CancellationToken ct = default)
    {
        var r = await CreateSessionAsync(req, ct);
        // Only a success with a non-empty access token is kept, so a failed start leaves any
        // earlier session and login request untouched.
        if (r.IsSuccess && r.Data is { AccessToken: { Length: > 0 } })
        {
            // Stored before Accept so the login can be repeated by RenewSessionAsync once the
            // refresh token stops working.
            _login = req;
            Accept(r.Data);
        }
        return r;
    }

    /// Refreshes the held access token, logging in again if the refresh is
    /// refused. False when no session exists yet or both paths fail.
    public async Task<bool> RenewSessionAsync(CancellationToken ct = default)
    {
        if (_login is null)
            return false;

        // Read before waiting on the gate. If another renewal finishes while this call is queued,
        // the token differs afterwards and the check below skips a second rotation.
        var stale = _accessToken;
        await _renewGate.WaitAsync(ct);
        try
        {
            // Another caller rotated the token while we waited: this renew is
            // redundant.
            if (_accessToken != stale)
                return true;

            var refresh = _refreshToken;
            // The refresh is tried only when a refresh token is present and its expiry is unknown
            // or still ahead; otherwise control goes straight to a fresh login.
            if (!string.IsNullOrEmpty(refresh) &&
                (_refreshExpiresAt is not { } rexp || rexp > DateTimeOffset.UtcNow))
            {
                var r = await RefreshSessionAsync(new RefreshSessionRequest { RefreshToken = refresh }, ct);
                if (r.IsSuccess && r.Data is { AccessToken: { Length: > 0 } })
                {
                    Accept(r.Data);
                    return true;
                }
                // A refused refresh is not final: control falls through to the login below.
                Logger.LogWarning("BetDEX session refresh failed, logging in again: {Error}", r.Error);
            }

            // Repeats the original login, which replaces both tokens when it succeeds.
            var again = await CreateSessionAsync(_login, ct);
            if (again.IsSuccess && again.Data is { AccessToken: { Length: > 0 } })
            {
                Accept(again.Data);
                return true;
            }
            Logger.LogError("BetDEX session could not be renewed: {Error}", again.Error);
            return false;
        }
        finally
        {
            // Runs on every exit after the wait, including the early return and exceptions, so
            // later renewals are not blocked.
            _renewGate.Release();
        }
    }

    protected override async Task PrepareAuthAsync(CancellationToken ct)
    {
        // The renewal result is ignored and the method returns normally either way. While RenewAt
        // is null, nothing is renewed here.
        if (RenewAt is { } at && at <= DateTimeOffset.UtcNow)
            await RenewSessionAsync(ct);
    }

    /// <summary>
    /// Uses the same gated path as the proactive renewal, so the two cannot rotate the token at
    /// once.
    /// </summary>
    protected override Task<bool> RenewAuthAsync(CancellationToken ct) => RenewSessionAsync(ct);

    /// <summary>
    /// Returns the time to renew: the expiry minus whichever is shorter, RenewAhead or a quarter of
    /// the remaining lifetime. With 60 minutes left, a quarter is 15 minutes, so renewal falls 2
    /// minutes before expiry; with 4 minutes left, a quarter is 1 minute, so renewal falls 3
    /// minutes from now.
    /// </summary>
    private static DateTimeOffset RenewTime(DateTimeOffset expires)
    {
        var now = DateTimeOffset.UtcNow;
        var lifetime = expires - now;
        // An expiry already reached gives a time 30 seconds ahead rather than one in the past.
        if (lifetime <= TimeSpan.Zero)
            return now + TimeSpan.FromSeconds(30);
        return expires - TimeSpan.FromTicks(Math.Min(RenewAhead.Ticks, lifetime.Ticks / 4));
    }

    private void Accept(Session session)
    {
        _accessToken = session.AccessToken;
        // The ?? keeps the earlier refresh token and expiry when a refreshed session carries none.
        _refreshToken = session.RefreshToken ?? _refreshToken;
        _refreshExpiresAt = session.RefreshExpiresAt ?? _refreshExpiresAt;
        AccessExpiresAt = session.AccessExpiresAt;
        // Without an access expiry RenewAt becomes null, and PrepareAuthAsync then never renews
        // early.
        RenewAt = AccessExpiresAt is { } exp ? RenewTime(exp) : null;
        Logger.LogInformation("BetDEX session token valid until {Expires}", AccessExpiresAt);
        // Raised after every field is set, so a handler reading AccessExpiresAt or RenewAt sees
        // the new session. Every caller checks for a non-empty access token before Accept, which
        // the null-forgiving operator relies on.
        AccessTokenChanged?.Invoke(session.AccessToken!);
    }

    public async Task<ApiResponse<Order>> CreateOrderAsync(CreateOrderRequest req, CancellationToken ct = default)
    {
        var r = await SendAsync<OrderResponse>(HttpMethod.Post, "/orders", req, auth: true, ct: ct);
        return First(r, x => x.Orders, "order");
    }

    public async Task<ApiResponse<Order>> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        // The cancel is a POST with no body; the order id is placed in the path as given.
        var r = await SendAsync<OrderResponse>(HttpMethod.Post, $"/orders/{orderId}/cancel", auth: true, ct: ct);
        return First(r, x => x.Orders, "order");
    }

    public async Task<ApiResponse<Order>> FetchOrderAsync(string orderId, CancellationToken ct = default)
    {
        var r = await SendAsync<OrderResponse>(HttpMethod.Get, $"/orders/{orderId}", auth: true, ct: ct);
        return First(r, x => x.Orders, "order");
    }

    public async Task<ApiResponse<List<Order>>> FetchOrdersAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
    {
        // Returns only the orders and drops page fields such as totalCount;
        // FetchOrdersEnvelopeAsync keeps them.
        var r = await SendAsync<OrderResponse>(HttpMethod.Get, "/orders", filters: filters, auth: true, ct: ct);
        return List(r, x => x.Orders);
    }

    /// Raw orders page, so callers can read the totalCount the list view drops.
    public Task<ApiResponse<OrderResponse>> FetchOrdersEnvelopeAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
        => SendAsync<OrderResponse>(HttpMethod.Get, "/orders", filters: filters, auth: true, ct: ct);

    /// Raw trades page, for totalCount paging like the order envelope.
    public Task<ApiResponse<PagedTradeResponse>> FetchTradesEnvelopeAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
        => SendAsync<PagedTradeResponse>(HttpMethod.Get, "/trades", filters: filters, auth: true, ct: ct);

    public async Task<ApiResponse<List<Trade>>> FetchOrderTradesAsync(string orderId, CancellationToken ct = default)
    {
        // Trades for one order; an envelope with no trade list gives an empty list, not a failure.
        var r = await SendAsync<TradeResponse>(HttpMethod.Get, $"/orders/{orderId}/trades", auth: true, ct: ct);
        return List(r, x => x.Trades);
    }

    public async Task<ApiResponse<List<Market>>> FetchMarketsAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
    {
        var r = await SendAsync<PagedMarketResponse>(HttpMethod.Get, "/markets", filters: filters, auth: true, ct: ct);
        return List(r, x => x.Markets);
    }

    /// Raw markets page, so callers can read totalCount for paging.
    public Task<ApiResponse<PagedMarketResponse>> FetchMarketsEnvelopeAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
        => SendAsync<PagedMarketResponse>(HttpMethod.Get, "/markets", filters: filters, auth: true, ct: ct);

    public async Task<ApiResponse<Market>> FetchMarketAsync(string marketId, CancellationToken ct = default)
    {
        var r = await SendAsync<MarketResponse>(HttpMethod.Get, $"/markets/{marketId}", auth: true, ct: ct);
        return First(r, x => x.Markets, "market");
    }

    /// Raw single-market page.
    public Task<ApiResponse<MarketResponse>> FetchMarketEnvelopeAsync(string marketId, CancellationToken ct = default)
        => SendAsync<MarketResponse>(HttpMethod.Get, $"/markets/{marketId}", auth: true, ct: ct);

    public async Task<ApiResponse<List<MarketPriceLadder>>> FetchLadderAsync(string marketId, CancellationToken ct = default)
    {
        // Here the market goes in the query as a marketId pair rather than in the path.
        var r = await SendAsync<MarketPriceLadderResponse>(HttpMethod.Get, "/market-prices/ladder",
            filters: new[] { ("marketId", marketId) }, auth: true, ct: ct);
        return List(r, x => x.MarketPriceLadders);
    }

    public async Task<ApiResponse<List<MarketLiquidities>>> FetchMarketPricesAsync(string marketId, CancellationToken ct = default)
    {
        var r = await SendAsync<MarketLiquiditiesResponse>(HttpMethod.Get, $"/markets/{marketId}/prices-v2", auth: true, ct: ct);
        return List(r, x => x.Prices);
    }

    public async Task<ApiResponse<Wallet>> FetchWalletAsync(string walletId, CancellationToken ct = default)
    {
        var r = await SendAsync<WalletResponse>(HttpMethod.Get, $"/wallets/{walletId}", auth: true, ct: ct);
        return First(r, x => x.Wallets, "wallet");
    }

    /// The wallet report for one currency over a window. Instants are sent as UTC.
    public async Task<ApiResponse<WalletMetrics>> FetchWalletMetricsAsync(string walletId, string currencyId,
        DateTimeOffset from, DateTimeOffset to, CancellationToken ct = default)
    {
        // Both instants are converted to UTC and written in round-trip "o" form, so 14:00 at
        // +02:00 is sent as 12:00 with a +00:00 offset.
        var r = await SendAsync<WalletMetricsResponse>(HttpMethod.Get, $"/wallets/{walletId}/metrics",
            filters: new[] { ("currencyId", currencyId), ("fromDateTime", from.ToUniversalTime().ToString("o")),
                             ("toDateTime", to.ToUniversalTime().ToString("o")) },
            auth: true, ct: ct);
        // Single is used because the metrics come as one object, not a list; a missing object
        // fails with "No metrics in response".
        return Single(r, x => x.WalletMetrics, "metrics");
    }

    public async Task<ApiResponse<List<Transaction>>> FetchTransactionsAsync(string walletId, CancellationToken ct = default)
    {
        var r = await SendAsync<PagedTransactionResponse>(HttpMethod.Get, $"/wallets/{walletId}/transactions", auth: true, ct: ct);
        return List(r, x => x.Transactions);
    }

    public async Task<ApiResponse<List<MarketPosition>>> FetchPositionsAsync(
        string walletId, IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        // Each market id becomes its own marketIds pair, so three ids repeat the key three times,
        // and an empty collection adds no pair.
        var r = await SendAsync<PagedMarketPositionResponse>(HttpMethod.Get, $"/wallets/{walletId}/positions",
            filters: marketIds.Select(m => ("marketIds", m)), auth: true, ct: ct);
        return List(r, x => x.Positions);
    }

    // Every holding in the wallet, no market filter.
    public async Task<ApiResponse<List<MarketPosition>>> FetchAllPositionsAsync(string walletId, CancellationToken ct = default)
    {
        // A separate path that takes no market filter, unlike FetchPositionsAsync.
        var r = await SendAsync<PagedMarketPositionResponse>(HttpMethod.Get, $"/wallets/{walletId}/positions-all", auth: true, ct: ct);
        return List(r, x => x.Positions);
    }

    /// Requests faucet funds for the wallet in the given currency. Returns the
    /// transfer so the balance can be refreshed straight away.
    public Task<ApiResponse<TransferResponse>> FaucetAsync(string walletId, string currencyId, CancellationToken ct = default)
        => SendAsync<TransferResponse>(HttpMethod.Get, "/faucet",
            filters: new[] { ("walletId", walletId), ("currencyId", currencyId) }, auth: true, ct: ct);

    public async Task<ApiResponse<List<Trade>>> FetchTradesAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
    {
        var r = await SendAsync<PagedTradeResponse>(HttpMethod.Get, "/trades", filters: filters, auth: true, ct: ct);
        return List(r, x => x.Trades);
    }

    public async Task<ApiResponse<List<Currency>>> FetchCurrenciesAsync(CancellationToken ct = default)
    {
        var r = await SendAsync<CurrencyResponse>(HttpMethod.Get, "/currencies", auth: true, ct: ct);
        return List(r, x => x.Currencies);
    }

    public async Task<ApiResponse<List<Event>>> FetchEventsAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
    {
        var r = await SendAsync<PagedEventResponse>(HttpMethod.Get, "/events", filters: filters, auth: true, ct: ct);
        return List(r, x => x.Events);
    }

    /// Raw events page, so callers can read totalCount for paging.
    public Task<ApiResponse<PagedEventResponse>> FetchEventsEnvelopeAsync(
        IEnumerable<(string Key, string Value)>? filters = null, CancellationToken ct = default)
        => SendAsync<PagedEventResponse>(HttpMethod.Get, "/events", filters: filters, auth: true, ct: ct);

    public async Task<ApiResponse<List<Category>>> FetchCategoriesAsync(CancellationToken ct = default)
    {
        var r = await SendAsync<CategoryResponse>(HttpMethod.Get, "/categories", auth: true, ct: ct);
        return List(r, x => x.Categories);
    }

    // ---- envelope unwrapping --------------------------------------------

    private static ApiResponse<TOut> First<TEnv, TOut>(ApiResponse<TEnv> r, Func<TEnv, List<TOut>?> pick, string what)
        where TOut : class
    {
        // Failures pass through with their error and code, and a missing error becomes "Request
        // failed". Null data, a null list or an empty list all give "No <what> in response";
        // otherwise the first element is returned and any others are dropped.
        if (!r.IsSuccess) return ApiResponse<TOut>.Fail(r.Error ?? "Request failed", r.ErrorCode);
        var item = r.Data is null ? null : pick(r.Data)?.FirstOrDefault();
        return item is null
            ? ApiResponse<TOut>.Fail($"No {what} in response")
            : ApiResponse<TOut>.Success(item);
    }

    /// <summary>
    /// Unlike First, an absent envelope or list is not an error here: a successful call with
    /// nothing in it returns an empty list.
    /// </summary>
    private static ApiResponse<List<TOut>> List<TEnv, TOut>(ApiResponse<TEnv> r, Func<TEnv, List<TOut>?> pick)
        where TOut : class
    {
        if (!r.IsSuccess) return ApiResponse<List<TOut>>.Fail(r.Error ?? "Request failed", r.ErrorCode);
        return ApiResponse<List<TOut>>.Success(r.Data is null ? new List<TOut>() : pick(r.Data) ?? new List<TOut>());
    }

    /// <summary>
    /// Same failure handling as First, but pick yields one object rather than a list, so only a
    /// null result counts as missing.
    /// </summary>
    private static ApiResponse<TOut> Single<TEnv, TOut>(ApiResponse<TEnv> r, Func<TEnv, TOut?> pick, string what)
        where TOut : class
    {
        if (!r.IsSuccess) return ApiResponse<TOut>.Fail(r.Error ?? "Request failed", r.ErrorCode);
        var one = r.Data is null ? null : pick(r.Data);
        return one is null
            ? ApiResponse<TOut>.Fail($"No {what} in response")
            : ApiResponse<TOut>.Success(one);
    }
}
