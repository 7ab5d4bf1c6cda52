using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using Polymarket.Net.Api;
using Polymarket.Net.Api.Data;

namespace Polymarket.Net;

/// <summary>
/// The public Polymarket Data API client on the shared <see cref="RestClientBase"/>
/// core. Endpoints used: <c>GET /v2/trades?condition=…</c> (taker-only public tape),
/// <c>GET /v2/positions?user=…</c> (a wallet's positions).
/// </summary>
public sealed class PolymarketDataClient : RestClientBase
{
    public const string MainnetUri = "https://data-api.polymarket.com";

    public PolymarketDataClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout) { }

    protected override IJsonTypeInfoResolver TypeInfoResolver => PolymarketJsonContext.Default;
    protected override string MeterSource => "Polymarket Data";

    /// <summary>
    /// Public endpoints: no auth headers are attached.
    /// </summary>
    protected override void ApplyAuth(HttpRequestMessage request) { }

    /// <summary>
    /// Tries "error" first, then "message". The error code is always null, and a body with neither
    /// field, or one that is not JSON, gives null.
    /// </summary>
    protected override (string Error, string? Detail)? ParseError(string body, HttpStatusCode status)
    {
        try
        {
            using var doc = JsonDocument.Parse(body);
            foreach (var property in new[] { "error", "message" })
                if (doc.RootElement.TryGetProperty(property, out var refusal) && refusal.ValueKind == JsonValueKind.String)
                    return (refusal.GetString() ?? property, null);
        }
        catch (JsonException ex) { Logger.LogWarning(ex, "[PM][ParseError] error body is not JSON, status {Status}", (int)status); }
        return null;
    }

    /// <summary>
    /// The taker-only public tape for one market (<c>GET /v2/trades</c>), <paramref name="limit"/> rows
    /// per page. <paramref name="cursor"/> pages onward when given.
    /// </summary>
    public Task<ApiResponse<PolyDataTradesPage>> FetchTradesAsync(string conditionId, int limit, string? cursor, CancellationToken ct = default)
    {
        // taker_only is always true, so this tape never includes maker-side rows.
        var query = new List<(string, string)> { ("condition", conditionId), ("limit", limit.ToString()), ("taker_only", "true") };
        // Only a null cursor is omitted. An empty string is still sent as "cursor=".
        if (cursor is not null) query.Add(("cursor", cursor));
        return SendAsync<PolyDataTradesPage>(HttpMethod.Get, "/v2/trades", filters: query, ct: ct);
    }

    /// <summary>
    /// The data API's position record for a wallet across all markets (<c>GET /v2/positions</c>).
    /// <c>user</c> is the wallet's address.
    /// </summary>
    public Task<ApiResponse<PolyDataPositionsPage>> FetchPositionsAsync(string wallet, int limit, string? cursor, CancellationToken ct = default)
    {
        // Same paging rule as the trade tape: the cursor is added only when non-null.
        var query = new List<(string, string)> { ("user", wallet), ("limit", limit.ToString()) };
        if (cursor is not null) query.Add(("cursor", cursor));
        return SendAsync<PolyDataPositionsPage>(HttpMethod.Get, "/v2/positions", filters: query, ct: ct);
    }
}
