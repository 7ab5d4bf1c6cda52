/*
 * Wraps the public Gamma metadata REST API: each method builds a GET path with optional query
 * pairs and hands it to the base class SendAsync, which deserializes through the generated
 * PolymarketJsonContext. ApplyAuth adds no headers, so requests carry no credentials. Error bodies
 * are read by ParseError, which takes the first string "error" or "message" field it finds.
 * FetchMarketByConditionAsync is the only method that may send two requests, falling back to
 * closed markets when the first lookup finds none.
 */
using Microsoft.Extensions.Logging;
using Polymarket.Net.Api;
using Polymarket.Net.Api.Models;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace Polymarket.Net;

/// <summary>Polymarket Gamma public metadata API — markets, events, sports, tags, and search. Unauthenticated REST client; no POLY_* headers, no HMAC signing, no authenticated endpoints.</summary>
public sealed class PolymarketGammaClient : RestClientBase
{
    /// <summary>
    /// Not applied automatically; callers pass it, or another base address, to the constructor.
    /// </summary>
    public const string MainnetUri = "https://gamma-api.polymarket.com";

    public PolymarketGammaClient(HttpClient http, string baseUri, Microsoft.Extensions.Logging.ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout) { }

    protected override IJsonTypeInfoResolver TypeInfoResolver => PolymarketJsonContext.Default;
    protected override string MeterSource => "Polymarket Gamma";


    public Task<ApiResponse<PolyPublicProfile>> FetchPublicProfileAsync(string address, CancellationToken ct = default)
        => SendAsync<PolyPublicProfile>(HttpMethod.Get, "/public-profile", filters: [("address", address)], ct: ct);

    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // Public endpoints — no authentication required.
    }

    /// <summary>
    /// Returns null when the body is not JSON (a warning is logged with the numeric status) or has
    /// neither field as a string, e.g. {"error":5}.
    /// </summary>
    protected override (string Error, string? Detail)? ParseError(string body, HttpStatusCode status)
    {
        // Polymarket error body: { "error": "..." } or { "message": "..." }.
        // Unknown shape returns null and is left to the base class.
        try
        {
            using var doc = JsonDocument.Parse(body);
            // "error" is checked first, so {"error":"a","message":"b"} yields ("a", null).
            foreach (var prop in new[] { "error", "message" })
            {
                if (doc.RootElement.TryGetProperty(prop, out var p) && p.ValueKind == JsonValueKind.String)
                    return (p.GetString() ?? prop, null);
            }
        }
        catch (JsonException ex)
        {
            Logger.LogWarning(ex, "[PM][ParseError] error body is not JSON, status {Status}", (int)status);
        }
        return null;
    }

    public Task<ApiResponse<List<GammaMarket>>> FetchMarketsAsync(
        IEnumerable<(string Name, string Value)>? filters = null, CancellationToken ct = default)
        => SendAsync<List<GammaMarket>>(HttpMethod.Get, "/markets", filters: filters, ct: ct);

    public async Task<ApiResponse<List<GammaMarket>>> FetchMarketByConditionAsync(
        string conditionId, CancellationToken ct = default)
    {
        var primary = await SendAsync<List<GammaMarket>>(HttpMethod.Get, "/markets",
            filters: [("condition_ids", conditionId)], ct: ct);
        // Returns the first response when it failed or already holds a market; only a successful
        // empty or null list reaches the retry, whose result is returned as-is even if it is also
        // empty.
        if (!primary.IsSuccess || (primary.Data?.Count ?? 0) > 0)
            return primary;

        // Resolved markets are hidden from the default Gamma listing, so retry
        // with closed=true before giving up.
        return await SendAsync<List<GammaMarket>>(HttpMethod.Get, "/markets",
            filters: [("condition_ids", conditionId), ("closed", "true")], ct: ct);
    }

    public Task<ApiResponse<List<GammaEvent>>> FetchEventsAsync(
        IEnumerable<(string Name, string Value)>? filters = null, CancellationToken ct = default)
        => SendAsync<List<GammaEvent>>(HttpMethod.Get, "/events", filters: filters, ct: ct);

    public Task<ApiResponse<List<GammaEvent>>> FetchEventsByGameAsync(string gameId, CancellationToken ct = default)
        => SendAsync<List<GammaEvent>>(HttpMethod.Get, "/events", filters: [("game_id", gameId)], ct: ct);

    /// <summary>
    /// The id becomes a path segment, and a single event comes back rather than a list.
    /// </summary>
    public Task<ApiResponse<GammaEvent>> FetchEventByIdAsync(string eventId, CancellationToken ct = default)
        => SendAsync<GammaEvent>(HttpMethod.Get, $"/events/{eventId}", ct: ct);

    /// <summary>
    /// Sends a fixed limit of 100 and no offset, so only one page of child events is requested.
    /// </summary>
    public Task<ApiResponse<List<GammaEvent>>> FetchChildEventsAsync(string parentEventId, CancellationToken ct = default)
        => SendAsync<List<GammaEvent>>(HttpMethod.Get, "/events",
            filters: [("parent_event_id", parentEventId), ("limit", "100")], ct: ct);

    public Task<ApiResponse<GammaTag>> FetchTagBySlugAsync(string slug, CancellationToken ct = default)
        => SendAsync<GammaTag>(HttpMethod.Get, $"/tags/slug/{slug}", ct: ct);

    /// <summary>
    /// Only active related tags are requested, with omit_empty set to true.
    /// </summary>
    public Task<ApiResponse<List<GammaTag>>> FetchRelatedTagsAsync(string slug, CancellationToken ct = default)
        => SendAsync<List<GammaTag>>(HttpMethod.Get, $"/tags/slug/{slug}/related-tags/tags",
            filters: [("omit_empty", "true"), ("status", "active")], ct: ct);

    public Task<ApiResponse<List<GammaSportRow>>> FetchSportsAsync(CancellationToken ct = default)
        => SendAsync<List<GammaSportRow>>(HttpMethod.Get, "/sports", ct: ct);

    /// <summary>
    /// limit is sent as the limit_per_type query value alongside the search text in q.
    /// </summary>
    public Task<ApiResponse<GammaSearchResult>> SearchAsync(string text, int limit, CancellationToken ct = default)
        => SendAsync<GammaSearchResult>(HttpMethod.Get, "/public-search",
            filters: [("q", text), ("limit_per_type", limit.ToString())], ct: ct);
}
