using Microsoft.Extensions.Logging;
using Polymarket.Net.Api;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using Polymarket.Net.Signing;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using System.Net;
using System.Net.Http;
using System.Numerics;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace Polymarket.Net;

/// <summary>Polymarket relayer REST client. Two auth modes are applied per call:
///
/// • Builder-keyed endpoints (POLY_BUILDER_* headers, HMAC over method+path+body): /v1/session-signers/* — authorize
///   and revoke session signers.
///
/// • Relayer-keyed endpoints (RELAYER_API_KEY headers): /submit — wallet batch submission.</summary>
public sealed class PolymarketRelayerClient : RestClientBase
{
    public const string MainnetUri = "https://relayer-v2.polymarket.com";

    string? _builderApiKey, _builderSecret, _builderPassphrase;
    string? _relayerApiKey, _relayerApiKeyAddress;

    public PolymarketRelayerClient(HttpClient http, string baseUri, Microsoft.Extensions.Logging.ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout) { }

    protected override IJsonTypeInfoResolver TypeInfoResolver => PolymarketJsonContext.Default;
    protected override string MeterSource => "Polymarket Relayer";

    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // Per-endpoint credentials are applied at the call site (builder vs relayer key headers).
        // This override is a no-op so a misconfigured caller never accidentally inherits those headers
        // onto an unsigned endpoint.
    }

    protected override (string Error, string? Detail)? ParseError(string body, HttpStatusCode status)
    {
        // Polymarket error body: { "error": "..." }.
        // Unknown shape returns null and is left to the base class.
        try
        {
            using var doc = JsonDocument.Parse(body);
            if (doc.RootElement.TryGetProperty("error", out var p) && p.ValueKind == JsonValueKind.String)
                return (p.GetString() ?? "error", null);
        }
        catch (JsonException ex)
        {
            Logger.LogWarning(ex, "[PM][ParseError] error body is not JSON, status {Status}", (int)status);
        }
        return null;
    }

    // ── Builder auth (session-signer authorize / revoke) ─────────────────────
    public bool HasBuilderCredentials => _builderApiKey != null && _builderSecret != null && _builderPassphrase != null;

    /// <summary>
    /// Blank or whitespace values are stored as null, so passing blanks clears the credentials.
    /// HasBuilderCredentials stays false until all three are non-blank. Non-blank values are kept
    /// untrimmed, unlike SetRelayerKey.
    /// </summary>
    public void SetBuilderCredentials(string? apiKey, string? secret, string? passphrase)
    {
        _builderApiKey = string.IsNullOrWhiteSpace(apiKey) ? null : apiKey;
        _builderSecret = string.IsNullOrWhiteSpace(secret) ? null : secret;
        _builderPassphrase = string.IsNullOrWhiteSpace(passphrase) ? null : passphrase;
    }

    // ── Relayer-key auth (per-call /submit) ──────────────────────────────────
    public bool HasRelayerKey => _relayerApiKey != null && _relayerApiKeyAddress != null;

    /// <summary>
    /// Blank values clear the key. Other values are trimmed before being stored and later sent as
    /// header values. HasRelayerKey needs both parts.
    /// </summary>
    public void SetRelayerKey(string? apiKey, string? address)
    {
        _relayerApiKey = string.IsNullOrWhiteSpace(apiKey) ? null : apiKey.Trim();
        _relayerApiKeyAddress = string.IsNullOrWhiteSpace(address) ? null : address.Trim();
    }

    /// <summary>Submit a batch via POST /submit using the relayer API key (RELAYER_API_KEY +
    /// RELAYER_API_KEY_ADDRESS headers).</summary>
    public Task<ApiResponse<PolyWalletSubmitResponse>> SubmitWalletBatchAsync(
        PolyWalletSubmitRequest request,
        CancellationToken ct = default)
    {
        // With no key no request is made; the caller gets a failed response coded NO_RELAYER_KEY
        // instead of an exception.
        if (!HasRelayerKey)
            return Task.FromResult(ApiResponse<PolyWalletSubmitResponse>.Fail("No relayer key", "NO_RELAYER_KEY"));

        var keyHeaders = new[] { ("RELAYER_API_KEY", _relayerApiKey!), ("RELAYER_API_KEY_ADDRESS", _relayerApiKeyAddress!) };
        return SendAsync<PolyWalletSubmitResponse>(HttpMethod.Post, "/submit", request, extraHeaders: keyHeaders, ct: ct);
    }

    /// <summary>GET /v1/account/transactions/params → the owner's current relayer nonce, or null when the request
    /// fails or the nonce cannot be parsed.</summary>
    public async Task<BigInteger?> FetchWalletNonceAsync(string owner, string type = "WALLET", CancellationToken ct = default)
    {
        var r = await SendAsync<PolyWalletNonceResponse>(HttpMethod.Get, "/v1/account/transactions/params",
            filters: [("address", owner), ("type", type)], ct: ct);
        // A failed call or a missing nonce is logged and yields null. A nonce that is present but
        // not an integer also yields null, without a log line.
        if (!r.IsSuccess || r.Data?.Nonce is not { } raw) { Logger.LogWarning("Polymarket wallet nonce failed for {Owner}: {Error}", owner, r.Error); return null; }
        return BigInteger.TryParse(raw, out var v) ? v : null;
    }

    /// <summary>POST /v1/session-signers/authorizations with builder auth (session-signer APIs).</summary>
    public Task<ApiResponse<PolySessionSubmitResponse>> AuthorizeSessionSignerAsync(PolySessionAuthorizationRequest request, string idempotencyKey, CancellationToken ct = default)
        => SendAsBuilderAsync("/v1/session-signers/authorizations", request, PolymarketJsonContext.Default.PolySessionAuthorizationRequest, idempotencyKey, ct);

    /// <summary>POST /v1/session-signers/revocations with builder auth (session-signer APIs).</summary>
    public Task<ApiResponse<PolySessionSubmitResponse>> RevokeSessionSignerAsync(PolySessionRevocationRequest request, string idempotencyKey, CancellationToken ct = default)
        => SendAsBuilderAsync("/v1/session-signers/revocations", request, PolymarketJsonContext.Default.PolySessionRevocationRequest, idempotencyKey, ct);

    /// <summary>
    /// The path is read first as a single object. If that fails or carries no State, the same path
    /// is fetched again, read as a list, and its first entry is taken. Returns null when the list
    /// call fails or is empty, so a call makes up to two requests.
    /// </summary>
    public async Task<PolyRelayerTransaction?> FetchTransactionAsync(string transactionId, CancellationToken ct = default)
    {
        var path = $"/v1/account/transactions/{transactionId}";
        var response = await SendAsync<PolyRelayerTransaction>(HttpMethod.Get, path, ct: ct);
        if (response.IsSuccess && response.Data?.State is not null)
            return response.Data;

        var polling = await SendAsync<List<PolyRelayerTransaction>>(HttpMethod.Get, path, ct: ct);
        return polling.IsSuccess ? polling.Data?.FirstOrDefault() : null;
    }

    async Task<ApiResponse<PolySessionSubmitResponse>> SendAsBuilderAsync<TRequest>(string path, TRequest request, JsonTypeInfo<TRequest> typeInfo, string idempotencyKey, CancellationToken ct)
    {
        // Missing builder credentials fail with code NO_BUILDER before any signing or request.
        if (!HasBuilderCredentials)
            return ApiResponse<PolySessionSubmitResponse>.Fail("No builder credentials", "NO_BUILDER");

        // The HMAC covers the body as serialized here, but SendAsync is handed the request object.
        // Its serialization must produce the same JSON text or the signature will not match.
        var body = JsonSerializer.Serialize(request, typeInfo);
        var ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The signed "POST" and path must match the method and path sent below; the path is signed
        // without the base URI. The same ts value goes into both the timestamp header and the
        // HMAC.
        var headers = new[] { ("POLY_BUILDER_API_KEY", _builderApiKey!), ("POLY_BUILDER_TIMESTAMP", ts.ToString()), ("POLY_BUILDER_PASSPHRASE", _builderPassphrase!), ("POLY_BUILDER_SIGNATURE", PolyAuth.BuildHmac(_builderSecret!, ts, "POST", path, body)), ("Idempotency-Key", idempotencyKey) };
        return await SendAsync<PolySessionSubmitResponse>(HttpMethod.Post, path, request, extraHeaders: headers, ct: ct);
    }

    /// <summary>GET /deployed on the Polymarket relayer — answers "is this wallet contract deployed yet?".
    /// Returns null when the request fails; otherwise the reported flag, with a missing flag counted as false.
    /// Public endpoint — no auth required.</summary>
    public async Task<bool?> IsWalletDeployedAsync(string address, string type = "WALLET", CancellationToken ct = default)
    {
        var resp = await SendAsync<PolyDeployedResponse>(HttpMethod.Get, "/deployed",
            filters: [("address", address), ("type", type)], ct: ct);
        if (!resp.IsSuccess)
        {
            Logger.LogWarning("Polymarket /deployed failed for {Address} ({Type}): {Error}", address, type, resp.Error);
            return null;
        }
        return resp.Data?.Deployed ?? false;
    }
}
