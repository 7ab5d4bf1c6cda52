/*
 * Wraps the SX REST API on top of RestClientBase. Each public method builds a path and query
 * pairs, calls SendAsync with a response type, and narrows the result to an ApiResponse of the
 * payload. Most endpoints reply with an SxEnvelope, which Unwrap checks for a success status and
 * non-null data. The order lookup and the realtime token calls unpack their own shapes. An API key
 * set through SetApiKey is added as a header by ApplyAuth on each request, and ParseError turns
 * error bodies into an error and code pair for the base class.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using BetSx.Net.Api;
using BetSx.Net.Api.Enums;

using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;

namespace BetSx.Net;

public sealed class BetSxRestClient : RestClientBase
{
    /// <summary>
    /// The constructor accepts any base URI; these are the two known network addresses a caller can
    /// pass.
    /// </summary>
    public const string MainnetUri = "https://api.sx.bet";
    public const string TestnetUri = "https://api.toronto.sx.bet";
    /// <summary>
    /// ParseError reports this code for 401 and 403 replies, so callers can match auth failures on
    /// one value.
    /// </summary>
    public const string Unauthorized = "UNAUTHORIZED";

    /// <summary>
    /// Null until SetApiKey is called; until then requests go out without the key header.
    /// </summary>
    string _apiKey;

    public BetSxRestClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout)
    {
    }

    protected override IJsonTypeInfoResolver TypeInfoResolver => BetSxJsonContext.Default;

    /// <summary>
    /// ApplyAuth reads the field on every request, so requests sent after this call carry the new
    /// key.
    /// </summary>
    public void SetApiKey(string apiKey)
    {
        _apiKey = apiKey;
    }

    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // A null or empty key sends no header at all rather than an empty one.
        if (!string.IsNullOrEmpty(_apiKey))
            request.Headers.Add("x-sx-api-key", _apiKey);
    }

    /// <summary>
    /// Returns null when the body is not a JSON object, or has neither a string errorCode nor a
    /// usable message; in that case the base class gets no parsed error.
    /// </summary>
    protected override (string Error, string Detail)? ParseError(string body, HttpStatusCode status)
    {
        try
        {
            using var doc = JsonDocument.Parse(body);
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
                return null;

            // A string errorCode takes precedence over everything else and fills both parts of the
            // pair, whatever the status.
            if (root.TryGetProperty("errorCode", out var errorCode) && errorCode.ValueKind == JsonValueKind.String)
            {
                var error = errorCode.GetString() ?? "failure";
                return (error, error);
            }

            // For messages, the second part depends on status: Unauthorized for 401 and 403, the
            // message itself for any other 4xx, and null otherwise. For example, a 400 with
            // message ["bad size"] gives ("bad size", "bad size"), while a 500 with message "down"
            // gives ("down", null).
            string code = null;
            if ((status == HttpStatusCode.Unauthorized) || (status == HttpStatusCode.Forbidden))
                code = Unauthorized;

            if (root.TryGetProperty("message", out var message))
            {
                string msg;
                if (message.ValueKind == JsonValueKind.String)
                    msg = message.GetString() ?? "failure";
                else if ((message.ValueKind == JsonValueKind.Array) && (message.GetArrayLength() > 0))
                    msg = message[0].ToString();
                else
                    return null;

                if ((code == null) && ((int)status >= 400) && ((int)status < 500))
                    code = msg;

                return (msg, code);
            }
        }
        catch (JsonException exception)
        {
            // Only JsonException is caught and logged, after which the method returns null; other
            // exceptions pass through.
            Logger.LogWarning(exception, "[SX][ParseError] error body is not JSON, status {Status}", (int)status);
        }
        return null;
    }

    /// <summary>
    /// The fetch, post and cancel methods follow one pattern: send for an envelope of the payload
    /// type, then Unwrap. A reply the base class treats as a success still comes back as a failure
    /// when the envelope status is not success.
    /// </summary>
    public async Task<ApiResponse<SxMetadata>> FetchMetadataAsync(CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<SxMetadata>>(HttpMethod.Get, "/metadata/obv3", null, null, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxProxy>> FetchProxyAsync(CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<SxProxy>>(HttpMethod.Get, "/user/proxy", null, null, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxBalances>> FetchBalancesAsync(CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<SxBalances>>(HttpMethod.Get, "/user/balance-v3", null, null, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<List<SxSport>>> FetchSportsAsync(CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<List<SxSport>>>(HttpMethod.Get, "/sports", null, null, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<List<SxLeague>>> FetchActiveLeaguesAsync(int sportId, CancellationToken ct = default)
    {
        // The int is converted with ToString, so the query value is its plain decimal form.
        var response = await SendAsync<SxEnvelope<List<SxLeague>>>(HttpMethod.Get, "/leagues/active",
            null, new[] {("sportId", sportId.ToString())}, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<List<SxSearchFixture>>> SearchAsync(string text, CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<List<SxSearchFixture>>>(HttpMethod.Get, "/search",
            null, new[] {("query", text)}, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxMarketsPage>> FetchActiveMarketsAsync(
            IEnumerable<(string Name, string Value)> filters, CancellationToken ct = default)
    {
        // Filters go out as query pairs unchanged, so the caller supplies the names, values and
        // any paging keys.
        var response = await SendAsync<SxEnvelope<SxMarketsPage>>(HttpMethod.Get, "/markets/active",
            null, filters, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<List<SxMarket>>> FetchMarketsByHashAsync(
            IReadOnlyCollection<string> marketHashes, CancellationToken ct = default)
    {
        // Hashes are joined with commas into one query value; an empty collection sends an empty
        // marketHashes value.
        var response = await SendAsync<SxEnvelope<List<SxMarket>>>(HttpMethod.Get, "/markets/find",
            null, new[] {("marketHashes", string.Join(",", marketHashes))}, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxBook>> FetchBookAsync(string marketHash, CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<SxBook>>(HttpMethod.Get, "/orderbook-v3/snapshot/market",
            null, new[] {("marketHash", marketHash)}, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxPlaced>> PostOrdersAsync(SxNewOrders orders, CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<SxPlaced>>(HttpMethod.Post, "/orders-v3", orders, null, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxCancelResult>> CancelOrdersAsync(SxCancelRequest request, CancellationToken ct = default)
    {
        // Cancellation uses DELETE with the request as its body, on the same path that
        // PostOrdersAsync posts to.
        var response = await SendAsync<SxEnvelope<SxCancelResult>>(HttpMethod.Delete, "/orders-v3", request, null, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxOrder>> FetchOrderAsync(string orderId, CancellationToken ct = default)
    {
        // orderId is placed into the path as given, without escaping.
        var response = await SendAsync<SxEnvelope<SxOrderBox>>(HttpMethod.Get, $"/orders-v3/{orderId}", null, null, true, null, ct);
        var box = Unwrap(response);
        // The envelope holds an SxOrderBox, and a missing Order counts as a failure. An error text
        // from the envelope is kept in preference to the not-found text.
        if (!box.IsSuccess || (box.Data?.Order == null))
            return ApiResponse<SxOrder>.Fail(box.Error ?? "SX order not found", box.ErrorCode);
        return ApiResponse<SxOrder>.Success(box.Data.Order);
    }

    public async Task<ApiResponse<SxOrdersPage>> FetchOpenOrdersAsync(string nextKey, CancellationToken ct = default)
    {
        var query = new List<(string Name, string Value)>();
        // A null nextKey leaves the parameter out of the query entirely.
        if (nextKey != null)
            query.Add(("nextKey", nextKey));

        var response = await SendAsync<SxEnvelope<SxOrdersPage>>(HttpMethod.Get, "/orders-v3",
            null, query, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxPublicTradesPage>> FetchPublicTradesAsync(string marketHash, string nextKey,
            CancellationToken ct = default)
    {
        var query = new List<(string Name, string Value)> {
            ("marketHash", marketHash)
        };
        if (nextKey != null)
            query.Add(("nextKey", nextKey));

        var response = await SendAsync<SxEnvelope<SxPublicTradesPage>>(HttpMethod.Get, "/trades-v3/public",
            null, query, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxPublicTradesPage>> FetchEventTradesAsync(string eventId, string nextKey,
            CancellationToken ct = default)
    {
        // Uses the same endpoint as FetchPublicTradesAsync, but filters by event and fixes the
        // page size at 100.
        var query = new List<(string Name, string Value)> {
            ("eventId", eventId),
            ("perPage", "100")
        };
        if (nextKey != null)
            query.Add(("nextKey", nextKey));

        var response = await SendAsync<SxEnvelope<SxPublicTradesPage>>(HttpMethod.Get, "/trades-v3/public",
            null, query, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<Dictionary<string, SxFixtureStatus>>> FetchFixtureStatusAsync(
            IReadOnlyCollection<string> eventIds, CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<Dictionary<string, SxFixtureStatus>>>(HttpMethod.Get, "/fixture/status",
            null, new[] {("sportXEventIds", string.Join(",", eventIds))}, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<List<SxLiveScore>>> FetchLiveScoresAsync(
            IReadOnlyCollection<string> eventIds, CancellationToken ct = default)
    {
        var response = await SendAsync<SxEnvelope<List<SxLiveScore>>>(HttpMethod.Get, "/live-scores",
            null, new[] {("sportXEventIds", string.Join(",", eventIds))}, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxFillsPage>> FetchFillsAsync(int perPage, string nextKey, CancellationToken ct = default)
    {
        // sortAsc is false, so results come in descending order; perPage is sent as given, with no
        // range check.
        var query = new List<(string Name, string Value)> {
            ("sortAsc", "false"),
            ("perPage", perPage.ToString())
        };
        if (nextKey != null)
            query.Add(("nextKey", nextKey));

        var response = await SendAsync<SxEnvelope<SxFillsPage>>(HttpMethod.Get, "/fills-v3", null, query, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<SxPositionsPage>> FetchPositionsAsync(string status, string nextKey,
            CancellationToken ct = default)
    {
        var query = new List<(string Name, string Value)> {
            ("status", status)
        };
        if (nextKey != null)
            query.Add(("nextKey", nextKey));

        var response = await SendAsync<SxEnvelope<SxPositionsPage>>(HttpMethod.Get, "/positions-v3", null, query, true, null, ct);
        return Unwrap(response);
    }

    public async Task<ApiResponse<string>> FetchRealtimeTokenAsync(CancellationToken ct = default)
    {
        // This endpoint has no envelope, so the base response is checked directly. A null or empty
        // token counts as a failure even when the request succeeded.
        var response = await SendAsync<SxTokenResponse>(HttpMethod.Get, "/user/realtime-token-v3/api-key",
            null, null, true, null, ct);
        if (!response.IsSuccess || string.IsNullOrEmpty(response.Data?.Token))
            return ApiResponse<string>.Fail(response.Error ?? "Empty realtime token", response.ErrorCode);

        return ApiResponse<string>.Success(response.Data.Token);
    }

    /// <summary>
    /// A failed request keeps its error text and code. An envelope that is null, has a non-success
    /// status or has null data becomes a failure reading "SX status: " followed by the status, or
    /// by "empty" when there is none, with a null code.
    /// </summary>
    static ApiResponse<T> Unwrap<T>(ApiResponse<SxEnvelope<T>> response)
    {
        if (!response.IsSuccess)
            return ApiResponse<T>.Fail(response.Error ?? "SX request failed", response.ErrorCode);
        if ((response.Data == null) || (response.Data.Status != SxEnvelopeStatus.Success) || (response.Data.Data == null))
            return ApiResponse<T>.Fail("SX status: " + (response.Data?.Status?.ToString() ?? "empty"), null);

        return ApiResponse<T>.Success(response.Data.Data);
    }
}
