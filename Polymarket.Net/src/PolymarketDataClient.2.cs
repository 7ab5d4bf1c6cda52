using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Polymarket.Net.Api;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using Microsoft.Extensions.Logging;

namespace Polymarket.Net;

/// <summary>
/// The data half of Polymarket: the crowd's own fills and holdings, served without a key.
/// </summary>
public sealed class PolymarketDataClient : RestClientBase
{
    public const string MainnetUri = "https://data-api.polymarket.com";

    public PolymarketDataClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout) { }

    protected override IJsonTypeInfoResolver TypeInfoResolver => PolymarketJsonContext.Default;
    protected override string MeterSource => "Polymarket Data";

    protected override void ApplyAuth(HttpRequestMessage request) { }

    protected override (string Code, string? ProviderCode)? ParseError(string body, HttpStatusCode status)
    {
        try
        {
            using var doc = JsonDocument.Parse(body);
            // "error" is checked before "message", so when both are present the error text wins.
            foreach (var key in new[] { "error", "message" })
            {
                if (doc.RootElement.TryGetProperty(key, out var e) && e.ValueKind == JsonValueKind.String)
                    return (e.GetString() ?? key, null);
            }
        }
        catch (JsonException)
        {
            // Non-JSON error body; fall through to the default.
        }
        return null;
    }

    /// <summary>
    /// Paging is offset-based; callers step offset by limit to walk through older trades.
    /// </summary>
    public Task<ApiResponse<List<PolyTrade>>> FetchTradesAsync(
        string conditionId, int limit = 500, int offset = 0, CancellationToken ct = default)
        => SendAsync<List<PolyTrade>>(HttpMethod.Get, "/trades", query:
        [
            ("market", conditionId),
            ("limit", limit.ToString()),
            ("offset", offset.ToString()),
            // Without it the answer names both sides of every match twice — once as maker, once
            // as taker — so an account holding a position would read its own fills back as trades.
            ("takerOnly", "true"),
        ], ct: ct);

    public Task<ApiResponse<List<PolyPosition>>> FetchPositionsAsync(
        string wallet, int limit = 100, CancellationToken ct = default)
        => SendAsync<List<PolyPosition>>(HttpMethod.Get, "/positions", query:
        [
            ("user", wallet),
            ("limit", limit.ToString()),
            ("sortBy", "CURRENT"),
            ("sortDirection", "DESC"),
        ], ct: ct);

    /// <summary>Settled positions: what won and what was lost, newest first.</summary>
    public Task<ApiResponse<List<PolyClosedPosition>>> FetchClosedPositionsAsync(
        string wallet, int limit = 100, CancellationToken ct = default)
        => SendAsync<List<PolyClosedPosition>>(HttpMethod.Get, "/closed-positions", query:
        [
            ("user", wallet),
            ("limit", limit.ToString()),
            ("sortBy", "TIMESTAMP"),
            ("sortDirection", "DESC"),
        ], ct: ct);
}
