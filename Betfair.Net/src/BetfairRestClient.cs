/*
 * Wraps the exchange's betting, account and identity operations, each returning an ApiResponse.
 * Betting and account calls go through the inherited SendAsync with paths built from two segment
 * constants. ApplyAuth adds the application key and, when one is held, the session token, and
 * ParseError turns the exchange's error envelope into an error and code pair. Login, keep-alive
 * and logout bypass SendAsync and post directly through IdentityAsync to a jurisdiction's identity
 * host. LoginAsync or UseSession has to run first to set the session token and identity host,
 * which later calls read from mutable fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Betfair.Net.Api;
using Betfair.Net.Jurisdictions;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using System.Text.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Serialization.Metadata;

namespace Betfair.Net;

// ====================================================================
//  BetfairRestClient
//  Thin client over GalmeLia.Net.RestClients.RestClientBase.
//  Every method returns ApiResponse<T>.
// ====================================================================

public sealed class BetfairRestClient : RestClientBase
{
    // -- path segments out of the verbatim global URLs ----------------
    // https://{host}/exchange/betting/rest/v1.0/listEvents/
    // https://api.betfair.com/exchange/account/rest/v1.0/getAccountFunds/
    // https://identitysso.betfair.com/api/login
    private const string Betting = "betting/rest/v1.0/";
    /// <summary>
    /// Each path is one of these segments plus the operation name and a trailing slash; for
    /// example, Betting + "listEvents/" gives betting/rest/v1.0/listEvents/.
    /// </summary>
    private const string Account = "account/rest/v1.0/";

    private readonly string _appKey;
    /// <summary>
    /// Null until LoginAsync succeeds or UseSession is called; while it is null or empty, neither
    /// ApplyAuth nor IdentityAsync adds an X-Authentication header.
    /// </summary>
    private string? _session;
    /// <summary>
    /// Starts at the Global identity host so KeepAliveAsync and LogoutAsync have a target even
    /// before a login; only UseSession changes it.
    /// </summary>
    private string _identity = BetfairHosts.Identity(BetfairJurisdiction.Global);

    public BetfairRestClient(HttpClient http, string appKey, ILogger logger,
        TimeSpan? timeout = null)
        : base(http, BetfairHosts.Api, logger, timeout)
    {
        // The key is stored as given and sent on every request, through ApplyAuth and through
        // IdentityAsync.
        _appKey = appKey;
    }

    /// <summary>
    /// Request and response bodies, including the error envelope read in ParseError, are resolved
    /// through BetfairJsonContext.Default.
    /// </summary>
    protected override IJsonTypeInfoResolver TypeInfoResolver => BetfairJsonContext.Default;

    public string  AppKey       => _appKey;
    public string? SessionToken => _session;

    /// Stores the session token and the identity host of the jurisdiction.
    public void UseSession(string token, BetfairJurisdiction jurisdiction = BetfairJurisdiction.Global)
    {
        _session  = token;
        // Keeping the jurisdiction's host here routes later keepAlive and logout calls to the same
        // identity service that issued the token.
        _identity = BetfairHosts.Identity(jurisdiction);
    }

    // ================================================================
    //  AUTH
    // ================================================================

    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // The application key goes on every request; the session header follows only when a
        // non-empty token is held, so requests made before login carry the key alone.
        request.Headers.TryAddWithoutValidation("X-Application", _appKey);
        if (!string.IsNullOrEmpty(_session))
        {
            request.Headers.TryAddWithoutValidation("X-Authentication", _session!);
        }
    }

    // Betfair wraps errors in a SOAP2-style envelope:
    //   {"detail":{"AccountAPINGException":{"requestUUID":"xyz",
    //      "errorCode":"INVALID_INPUT_DATA","errorDetails":"..."}},
    //    "faultcode":"Client","faultstring":"SERVICE_ERROR"}
    protected override (string Error, string Detail)? ParseError(string body, System.Net.HttpStatusCode status)
    {
        // A blank body has no envelope to read, so no error pair is produced.
        if (string.IsNullOrWhiteSpace(body)) return null;
        try
        {
            BetfairError? wrapper = JsonSerializer.Deserialize(body, BetfairJsonContext.Default.BetfairError);
            BetfairException? inner = wrapper?.Exception;
            // Example: errorCode INVALID_INPUT_DATA with errorDetails "bad id" returns
            // ("INVALID_INPUT_DATA: bad id", "INVALID_INPUT_DATA"); with blank details, both parts
            // are the code alone.
            if (inner is { ErrorCode.Length: > 0 })
                return (string.IsNullOrWhiteSpace(inner.ErrorDetails)
                            ? inner.ErrorCode
                            : $"{inner.ErrorCode}: {inner.ErrorDetails}",
                        inner.ErrorCode);
            // Without an inner code, a non-empty faultstring such as SERVICE_ERROR becomes both
            // parts of the pair.
            if (wrapper?.Faultstring is { Length: > 0 } fs) return (fs, fs);
        }
        catch (System.Text.Json.JsonException) { }
        // Reached when the body is not valid JSON or carries neither an error code nor a
        // faultstring.
        return null;   // parser stays polite
    }

    // ================================================================
    //  IDENTITYSSO  login / keepAlive / logout
    // ================================================================

    public async Task<ApiResponse<IdentityResponse>> LoginAsync(
        string username, string password, BetfairJurisdiction jurisdiction,
        CancellationToken ct = default)
    {
        // The host comes from the argument rather than from _identity, because no jurisdiction is
        // known before login.
        string identity = BetfairHosts.Identity(jurisdiction);

        var body = new FormUrlEncodedContent(new[]
        {
            new KeyValuePair<string, string>("username", username),
            new KeyValuePair<string, string>("password", password),
        });

        // withSession is false, so a token left from an earlier session is not sent along with the
        // credentials.
        ApiResponse<IdentityResponse> res = await IdentityAsync($"{identity}login", body, withSession: false, ct);
        // Only a successful call with a non-empty token replaces the session and identity host; a
        // failed login leaves the previous state as it was.
        if (res.IsSuccess && res.Data?.Token is { Length: > 0 } t)
            UseSession(t, jurisdiction);
        return res;
    }

    public async Task<ApiResponse<IdentityResponse>> KeepAliveAsync(CancellationToken ct = default)
    {
        // Sends the current token to the stored identity host; a non-empty token in the reply
        // replaces it, while the jurisdiction stays as set by the last login or UseSession.
        ApiResponse<IdentityResponse> res = await IdentityAsync($"{_identity}keepAlive", null, withSession: true, ct);
        if (res.IsSuccess && res.Data?.Token is { Length: > 0 } t)
            _session = t;
        return res;
    }

    /// <summary>
    /// Returns the identity reply unchanged and does not touch _session or _identity.
    /// </summary>
    public Task<ApiResponse<IdentityResponse>> LogoutAsync(CancellationToken ct = default)
        => IdentityAsync($"{_identity}logout", null, withSession: true, ct);

    // ----------------------------------------------------------------
    //  Identity calls bypass SendAsync - Accept : application/json
    //  makes the identity service answer with an IdentityResponse.
    // ----------------------------------------------------------------
    private async Task<ApiResponse<IdentityResponse>> IdentityAsync(string url, HttpContent? content, bool withSession, CancellationToken ct)
    {
        using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // The linked source cancels on either the caller's token or the client Timeout, whichever
        // comes first; the catch filter below checks ct to tell the two apart.
        cts.CancelAfter(Timeout);

        using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        // This method does not call ApplyAuth, so it adds the application key itself.
        request.Headers.TryAddWithoutValidation("X-Application", _appKey);
        // keepAlive calls with session, login does not
        if (withSession && !string.IsNullOrEmpty(_session))
            request.Headers.TryAddWithoutValidation("X-Authentication", _session!);

        try
        {
            using HttpResponseMessage response = await Http.SendAsync(request, cts.Token);
            // The body is read before the status check, but on a non-success status only the
            // numeric and named status are reported, for example "HTTP 401 Unauthorized".
            string body = await response.Content.ReadAsStringAsync(cts.Token);

            if (!response.IsSuccessStatusCode)
            {
                Logger.LogError("Betfair identity HTTP {Status} on {Url}", (int)response.StatusCode, url);
                return ApiResponse<IdentityResponse>.Fail($"HTTP {(int)response.StatusCode} {response.StatusCode}");
            }

            IdentityResponse? parsed = JsonSerializer.Deserialize(body, BetfairJsonContext.Default.IdentityResponse);
            // A body holding the JSON literal null gives null here; an empty or malformed body
            // instead throws and lands in the JsonException handler.
            if (parsed is null)
                return ApiResponse<IdentityResponse>.Fail("Empty JSON");

            if (!parsed.IsSuccess)
            {
                // the identity API reports failure in the body, not the HTTP status
                string err = !string.IsNullOrEmpty(parsed.Error) ? parsed.Error! : parsed.Status ?? "FAIL";
                Logger.LogWarning("Betfair identity refused on {Url}: {Error}", url, err);
                return ApiResponse<IdentityResponse>.Fail(err, err);
            }

            return ApiResponse<IdentityResponse>.Success(parsed);
        }
        catch (JsonException ex)
        {
            Logger.LogError(ex, "Betfair identity answer on {Url} is not JSON", url);
            return ApiResponse<IdentityResponse>.Fail($"JSON parse error: {ex.Message}");
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            Logger.LogWarning("Betfair identity timed out on {Url}", url);
            return ApiResponse<IdentityResponse>.Fail("Request timed out");
        }
        catch (HttpRequestException ex)
        {
            // Network failures become failed responses instead of exceptions; exceptions of other
            // types are not caught here.
            Logger.LogError(ex, "Betfair identity network error on {Url}", url);
            return ApiResponse<IdentityResponse>.Fail($"Network error: {ex.Message}");
        }
    }

    // ================================================================
    //  BETTING  listEventTypes / listCompetitions / listCountries
    //           listEvents / listMarketCatalogue / listMarketBook
    //           placeOrders / cancelOrders / listCurrentOrders
    //           listClearedOrders / listMarketProfitAndLoss
    // ================================================================

    public Task<ApiResponse<List<EventTypeResult>>> ListEventTypesAsync(MarketFilter filter, CancellationToken ct = default)
        => SendAsync<List<EventTypeResult>>(HttpMethod.Post, Betting + "listEventTypes/",
            new ListEventTypesRequest { Filter = filter }, ct: ct);

    /// <summary>
    /// Each of these list methods wraps the filter in its own request type and posts it to the
    /// matching betting path.
    /// </summary>
    public Task<ApiResponse<List<CompetitionResult>>> ListCompetitionsAsync(MarketFilter filter, CancellationToken ct = default)
        => SendAsync<List<CompetitionResult>>(HttpMethod.Post, Betting + "listCompetitions/",
            new ListCompetitionsRequest { Filter = filter }, ct: ct);

    public Task<ApiResponse<List<CountryCodeResult>>> ListCountriesAsync(MarketFilter filter, CancellationToken ct = default)
        => SendAsync<List<CountryCodeResult>>(HttpMethod.Post, Betting + "listCountries/",
            new ListCountriesRequest { Filter = filter }, ct: ct);

    public Task<ApiResponse<List<EventResult>>> ListEventsAsync(MarketFilter filter, CancellationToken ct = default)
        => SendAsync<List<EventResult>>(HttpMethod.Post, Betting + "listEvents/",
            new ListEventsRequest { Filter = filter }, ct: ct);

    /// <summary>
    /// projections is enumerated once into a list when the request is built; maxResults defaults to
    /// 1000, and sort stays null unless it is given.
    /// </summary>
    public Task<ApiResponse<List<MarketCatalogue>>> ListMarketCatalogueAsync(
        MarketFilter filter,
        IEnumerable<string> projections,
        string? sort = null, int maxResults = 1000,
        CancellationToken ct = default)
        => SendAsync<List<MarketCatalogue>>(HttpMethod.Post, Betting + "listMarketCatalogue/",
            new ListMarketCatalogueRequest
            {
                Filter            = filter,
                MarketProjection  = projections.ToList(),
                Sort              = sort,
                MaxResults        = maxResults,
            }, ct: ct);

    /// <summary>
    /// marketIds is copied into a list, and null price and order projections are passed through as
    /// null.
    /// </summary>
    public Task<ApiResponse<List<MarketBook>>> ListMarketBookAsync(
        IEnumerable<string> marketIds,
        PriceProjection? prices = null,
        CancellationToken ct = default,
        string? orders = null)
        => SendAsync<List<MarketBook>>(HttpMethod.Post, Betting + "listMarketBook/",
            new ListMarketBookRequest
            {
                MarketIds       = marketIds.ToList(),
                PriceProjection = prices,
                OrderProjection = orders,
            }, ct: ct);

    /// <summary>
    /// Order placement and the other report calls post the caller's request object unchanged.
    /// </summary>
    public Task<ApiResponse<PlaceExecutionReport>> PlaceOrdersAsync(
        PlaceOrdersRequest request, CancellationToken ct = default)
        => SendAsync<PlaceExecutionReport>(HttpMethod.Post, Betting + "placeOrders/",
            request, ct: ct);

    public Task<ApiResponse<CancelExecutionReport>> CancelOrdersAsync(
        CancelOrdersRequest request, CancellationToken ct = default)
        => SendAsync<CancelExecutionReport>(HttpMethod.Post, Betting + "cancelOrders/",
            request, ct: ct);

    public Task<ApiResponse<CurrentOrderSummaryReport>> ListCurrentOrdersAsync(
        ListCurrentOrdersRequest request, CancellationToken ct = default)
        => SendAsync<CurrentOrderSummaryReport>(HttpMethod.Post, Betting + "listCurrentOrders/",
            request, ct: ct);

    public Task<ApiResponse<ClearedOrderSummaryReport>> ListClearedOrdersAsync(
        ListClearedOrdersRequest request, CancellationToken ct = default)
        => SendAsync<ClearedOrderSummaryReport>(HttpMethod.Post, Betting + "listClearedOrders/",
            request, ct: ct);

    public Task<ApiResponse<List<MarketProfitAndLoss>>> ListMarketProfitAndLossAsync(
        ListMarketProfitAndLossRequest request, CancellationToken ct = default)
        => SendAsync<List<MarketProfitAndLoss>>(HttpMethod.Post, Betting + "listMarketProfitAndLoss/",
            request, ct: ct);

    // ================================================================
    //  ACCOUNT  getAccountFunds / getAccountDetails / listCurrencyRates
    //           getVendorClientId / activateApplicationSubscription
    //           getApplicationSubscriptionHistory
    // ================================================================

    public Task<ApiResponse<AccountFunds>> GetAccountFundsAsync(CancellationToken ct = default)
        => SendAsync<AccountFunds>(HttpMethod.Post, Account + "getAccountFunds/",
            new EmptyRequest(), ct: ct);

    /// <summary>
    /// Account calls that take no parameters still post an EmptyRequest as the body.
    /// </summary>
    public Task<ApiResponse<AccountDetails>> GetAccountDetailsAsync(CancellationToken ct = default)
        => SendAsync<AccountDetails>(HttpMethod.Post, Account + "getAccountDetails/",
            new EmptyRequest(), ct: ct);

    public Task<ApiResponse<List<CurrencyRate>>> ListCurrencyRatesAsync(
        string fromCurrency, CancellationToken ct = default)
        => SendAsync<List<CurrencyRate>>(HttpMethod.Post, Account + "listCurrencyRates/",
            new ListCurrencyRatesRequest { FromCurrency = fromCurrency }, ct: ct);

    /// <summary>
    /// Passes auth: false and adds X-Authentication itself through extraHeaders, using an empty
    /// string when no session is held.
    /// </summary>
    public Task<ApiResponse<string>> GetVendorClientIdAsync(CancellationToken ct = default)
        => SendAsync<string>(HttpMethod.Post, Account + "getVendorClientId/",
            new EmptyRequest(),
            auth: false,
            extraHeaders: [("X-Authentication", _session ?? string.Empty)],
            ct: ct);

    /// <summary>
    /// Uses the same header handling as GetVendorClientIdAsync; the subscription token travels in
    /// the request body.
    /// </summary>
    public Task<ApiResponse<string>> ActivateSubscriptionAsync(
        string subscriptionToken, CancellationToken ct = default)
        => SendAsync<string>(HttpMethod.Post, Account + "activateApplicationSubscription/",
            new SubscriptionTokenRequest { SubscriptionToken = subscriptionToken },
            auth: false,
            extraHeaders: [("X-Authentication", _session ?? string.Empty)],
            ct: ct);

    /// <summary>
    /// The body carries this client's application key alongside the given vendor client id, and
    /// auth is left at its default.
    /// </summary>
    public Task<ApiResponse<List<SubscriptionHistoryItem>>> GetSubscriptionHistoryAsync(
        string vendorClientId, CancellationToken ct = default)
        => SendAsync<List<SubscriptionHistoryItem>>(HttpMethod.Post, Account + "getApplicationSubscriptionHistory/",
            new SubscriptionHistoryRequest { VendorClientId = vendorClientId, ApplicationKey = _appKey },
            ct: ct);
}
