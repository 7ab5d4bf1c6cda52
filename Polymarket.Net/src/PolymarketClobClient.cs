using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using Polymarket.Net.Api;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using Polymarket.Net.Orders;
using Polymarket.Net.Signing;

namespace Polymarket.Net;

/// <summary>
/// The public Polymarket CLOB client, on the shared public <see cref="RestClientBase"/> core.
///
/// <para>Polymarket's own auth contract: an L1 <c>POLY_*</c> EIP-712 signature trades the key for L2 API
/// credentials (<c>PolyApiCreds</c>), and every order rides an EIP-712 Order signed with that key.
/// Every authenticated call carries HMAC-signed L2 headers. Error bodies are read as <c>{ "error", "code" }</c>.</para>
/// </summary>
public sealed class PolymarketClobClient : RestClientBase
{
    public const string MainnetUri = "https://clob.polymarket.com";

    /// <summary>
    /// Set only by AuthenticateAsync. Every authenticated call checks both fields for null first
    /// and fails with "Not authenticated" rather than sending a request.
    /// </summary>
    private PolyApiCreds? _creds;
    private string? _signerAddress;

    public PolymarketClobClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout) { }

    protected override IJsonTypeInfoResolver TypeInfoResolver => PolymarketJsonContext.Default;
    protected override string MeterSource => "Polymarket CLOB";

    /// <summary>
    /// Left empty on purpose. Each authenticated endpoint builds its L1 or L2 headers itself,
    /// because the HMAC covers that call's method, path and body.
    /// </summary>
    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // Per-call L1/L2 auth — the endpoints below attach their own headers.
    }

    /// <summary>
    /// Returns null when the body is not JSON or has no string "error", so the caller falls back to
    /// its own handling. A missing or empty "code" reads as "REFUSED", so a refusal always carries
    /// some error code.
    /// </summary>
    protected override (string Error, string? Detail)? ParseError(string body, HttpStatusCode status)
    {
        try
        {
            using var doc = JsonDocument.Parse(body);
            if (doc.RootElement.TryGetProperty("error", out var refusal) && refusal.ValueKind == JsonValueKind.String)
            {
                var code = doc.RootElement.TryGetProperty("code", out var codeProp) && codeProp.ValueKind == JsonValueKind.String
                    ? codeProp.GetString() : null;
                return (refusal.GetString() ?? "error", string.IsNullOrEmpty(code) ? "REFUSED" : code);
            }
        }
        catch (JsonException ex) { Logger.LogWarning(ex, "[PM][ParseError] error body is not JSON, status {Status}", (int)status); }
        return null;
    }

    // ---- public market data ------------------------------------------------

    /// <summary>Fetch the CLOB's record of a market by condition id (<c>GET /markets/{conditionId}</c>).</summary>
    public Task<ApiResponse<ClobMarket>> FetchMarketAsync(string conditionId, CancellationToken ct = default) =>
        SendAsync<ClobMarket>(HttpMethod.Get, $"/markets/{conditionId}", ct: ct);

    /// <summary>Fetch the live order book for one outcome token (<c>GET /book?token_id=…</c>).</summary>
    public Task<ApiResponse<ClobBook>> FetchBookAsync(string tokenId, CancellationToken ct = default) =>
        SendAsync<ClobBook>(HttpMethod.Get, "/book",
            filters: [new("token_id", tokenId)],
            ct: ct);

    // ---- L1 auth: EIP-712 signature → L2 credentials ------------------------

    /// <summary>True once <see cref="AuthenticateAsync"/> has issued L2 API credentials.</summary>
    public bool IsAuthenticated => _creds != null;

    /// <summary>
    /// Trade the wallet's key for L2 API credentials: derive-or-create, signed by L1 headers. The key
    /// leaves this process only as a signature — it is never sent.
    /// </summary>
    /// <returns>Null on success; otherwise the failure reason.</returns>
    public async Task<string?> AuthenticateAsync(string privateKey, long chainId, CancellationToken ct = default)
    {
        // Must be set before the L1 calls, because L1RequestAsync reads it with the null-forgiving
        // operator. It stays set even when authentication then fails, so SignerAddress can be
        // non-null while IsAuthenticated is false.
        _signerAddress = PolySigner.DeriveSignerAddress(privateKey);
        Logger.LogInformation("Polymarket L1 auth: signer {Signer} chain {Chain}", _signerAddress, chainId);

        // derive-or-create — the deterministic derivation first.
        var derived = await L1RequestAsync(HttpMethod.Get, "/auth/derive-api-key", privateKey, chainId, ct);
        var creds = derived.IsSuccess ? derived.Data : null;
        Logger.LogInformation("Polymarket derive-api-key: ok={Ok} creds={Creds} error={Error} code={Code}",
            derived.IsSuccess, derived.Data is not null, derived.Error, derived.ErrorCode);
        // Keeps the derive error so a create call that fails with no error text of its own still
        // reports why.
        string? reason = derived.Error;

        // Create is tried only when derive returned no body at all. A derive body with missing
        // fields skips create and fails below.
        if (creds is null)
        {
            var created = await L1RequestAsync(HttpMethod.Post, "/auth/api-key", privateKey, chainId, ct);
            creds = created.Data;
            reason = created.Error ?? reason;
            Logger.LogInformation("Polymarket create-api-key: ok={Ok} creds={Creds} error={Error} code={Code}",
                created.IsSuccess, created.Data is not null, created.Error, created.ErrorCode);
        }

        // All three fields are required. If both calls answered without an error, reason is still
        // null here and the fixed text below is used.
        if (creds?.ApiKey is null || creds.Secret is null || creds.Passphrase is null)
        {
            reason ??= "the answer carried no credentials";
            Logger.LogWarning("Polymarket L1 auth failed for {Signer}: {Reason}", _signerAddress, reason);
            return reason;
        }

        // _creds is replaced only on full success, so a failed call never clears credentials
        // issued earlier.
        _creds = new PolyApiCreds(creds.ApiKey, creds.Secret, creds.Passphrase);
        Logger.LogInformation("Polymarket L2 credentials ready for {Signer}", _signerAddress);
        return null;
    }

    // ---- account ------------------------------------------------------------

    /// <summary>Fetch the authenticated wallet's collateral balance in dollars (<c>GET /balance-allowance?asset_type=COLLATERAL</c>) — null when unauthenticated or unreadable.</summary>
    /// <param name="signatureType">The order signature type of the wallet.</param>
    public async Task<decimal?> FetchCollateralBalanceAsync(int signatureType, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null) return null;
        var answer = await SendAsync<PolyBalanceResponse>(HttpMethod.Get, "/balance-allowance",
            filters: [new("asset_type", "COLLATERAL"), new("signature_type", signatureType.ToString())],
            extraHeaders: L2Headers("GET", "/balance-allowance", null),
            ct: ct);
        // Log the failure, not just return it to every caller.
        if (!answer.IsSuccess)
        {
            Logger.LogWarning("Polymarket balance-allowance failed (sigType={Type}): {Error} code={Code}",
                signatureType, answer.Error, answer.ErrorCode);
            return null;
        }
        // A body that names no balance is a decode shape, not a zero.
        if (!decimal.TryParse(answer.Data?.Balance, out var base6))
        {
            Logger.LogWarning("Polymarket balance-allowance answered without a balance: {Body}", answer.Data?.Balance ?? "(null)");
            return null;
        }
        // The balance is in base-6 units. For example, "12500000" gives 12.5 dollars.
        return base6 / 1_000_000m; // base-6 → dollars
    }

    /// <summary>
    /// Ask Polymarket to refresh the order wallet's conditional-token allowance for
    /// <paramref name="tokenId"/> (<c>GET /balance-allowance/update?asset_type=CONDITIONAL</c>).
    /// False when unauthenticated or the call fails.
    /// </summary>
    /// <param name="v2">True on the V2 book — the conditional allowance is refreshed under asset type
    /// <c>CONDITIONAL-V2</c>.</param>
    public async Task<bool> RefreshConditionalAllowanceAsync(string tokenId, int signatureType, bool v2, CancellationToken ct = default)
    {
        // An empty token id returns false without a request.
        if (_creds is null || _signerAddress is null || string.IsNullOrEmpty(tokenId)) return false;
        // The signed path below excludes the query string, so asset type, token id and signature
        // type sit outside the HMAC.
        var answer = await SendAsync<PolyBalanceResponse>(HttpMethod.Get, "/balance-allowance/update",
            null,
            [new("asset_type", v2 ? "CONDITIONAL-V2" : "CONDITIONAL"), new("token_id", tokenId), new("signature_type", signatureType.ToString())],
            false,
            L2Headers("GET", "/balance-allowance/update", null),
            ct,
            true);
        if (!answer.IsSuccess)
            Logger.LogWarning("Polymarket allowance refresh failed for {Token}: {Error} code={Code}", tokenId, answer.Error, answer.ErrorCode);
        return answer.IsSuccess;
    }

    /// <summary>The L1 signing address, once authenticated.</summary>
    public string? SignerAddress => _signerAddress;

    /// <summary>The L2 API credentials, once authenticated — exposed so the service layer can persist them.</summary>
    public PolyApiCreds? Credentials => _creds;

    /// <summary>Polymarket's list of session signers for the account (<c>GET /v1/user/session-signers</c>).</summary>
    public async Task<ApiResponse<PolySessionSignersResponse>> FetchSessionSignersAsync(CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<PolySessionSignersResponse>.Fail("Not authenticated");
        return await SendAsync<PolySessionSignersResponse>(HttpMethod.Get, "/v1/user/session-signers",
            extraHeaders: L2Headers("GET", "/v1/user/session-signers", null),
            ct: ct);
    }

    // ---- orders -------------------------------------------------------------

    /// <summary>
    /// Build, EIP-712-sign and post a V1/V2 (see <paramref name="v2"/>) limit order on a one-outcome market.
    /// The order's maker is <paramref name="maker"/> and the signing key is <paramref name="sessionSigner"/>
    /// when given, otherwise <paramref name="privateKey"/>'s own key. Performs a signed HTTPS POST.
    /// </summary>
    public async Task<ApiResponse<PolyPlaceOrderResponse>> PlaceOrderAsync(string privateKey, string maker,
        string tokenId, PolySide side, decimal sizeShares, decimal priceProb, bool negRisk,
        int signatureType, PolyNetwork network, string? builderCode, PolyOrderType orderType,
        string? sessionSigner = null, bool v2 = false, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<PolyPlaceOrderResponse>.Fail("Not authenticated");

        // Only an ArgumentException from building becomes a "BAD_ORDER" failure. Any other
        // exception propagates to the caller.
        PolyOrderPayload order;
        try { order = BuildOrder(privateKey, maker, tokenId, side, sizeShares, priceProb, negRisk, signatureType, network, builderCode, sessionSigner, v2); }
        catch (ArgumentException ex) { return ApiResponse<PolyPlaceOrderResponse>.Fail(ex.Message, "BAD_ORDER"); }

        return await PostOrderAsync(order, orderType, ct);
    }

    /// <summary>Build and EIP-712-sign a V1/V2 (see <paramref name="v2"/>) order without
    /// posting it — exposed so signing is testable offline.</summary>
    public PolyOrderPayload BuildOrder(string privateKey, string maker, string tokenId, PolySide side,
        decimal sizeShares, decimal priceProb, bool negRisk, int signatureType, PolyNetwork network, string? builderCode,
        string? sessionSigner = null, bool v2 = false)
    {
        // Maker and taker amounts come from side, size and price. The builder receives only those
        // amounts, not the size or price.
        var (makerAmount, takerAmount) = PolyOrderMath.Amounts(side, sizeShares, priceProb);
        return PolyOrderBuilder.Build(privateKey, maker, tokenId, side, makerAmount, takerAmount,
            signatureType, network, negRisk, builderCode, v2: v2, sessionSigner: sessionSigner);
    }

    /// <summary>The order hash (EIP-712 digest of the signed struct) of a signed order, as lower-case
    /// 0x-prefixed hex. Pure EIP-712 math over <paramref name="order"/> — no network.</summary>
    public string OrderHash(PolyOrderPayload order, PolyNetwork network, bool negRisk, bool v2 = false)
    {
        var digest = PolyOrderBuilder.DigestForPayload(order, network, negRisk, v2);
        // Lower-case hex with a 0x prefix, 2 characters per digest byte.
        return "0x" + Convert.ToHexString(digest).ToLowerInvariant();
    }

    /// <summary>
    /// Post a pre-built order — the live-fire half of <see cref="PlaceOrderAsync"/>.
    /// Returns the CLOB answer: rejections come back failed with the
    /// refusal reason in <see cref="ApiResponse{T}.Error"/> (e.g. "order crosses book").
    /// </summary>
    public async Task<ApiResponse<PolyPlaceOrderResponse>> PostOrderAsync(PolyOrderPayload order,
        PolyOrderType orderType, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<PolyPlaceOrderResponse>.Fail("Not authenticated");

        // Owner is the L2 API key, not the wallet address.
        var request = new PolyPlaceOrderRequest { Order = order, Owner = _creds.ApiKey, OrderType = orderType };
        // This string is what the HMAC signs. SendAsync serializes the same request with the same
        // context, and the bytes sent must match this string exactly or the server rejects the
        // signature.
        var bodyJson = JsonSerializer.Serialize(request, PolymarketJsonContext.Default.PolyPlaceOrderRequest);
        return await SendAsync<PolyPlaceOrderResponse>(HttpMethod.Post, "/order",
            body: request,
            extraHeaders: L2Headers("POST", "/order", bodyJson),
            ct: ct);
    }

    /// <summary>Cancel a resting order by its CLOB id (<c>DELETE /order</c>).</summary>
    public async Task<ApiResponse<PolyCancelResponse>> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<PolyCancelResponse>.Fail("Not authenticated");

        var request = new PolyCancelOrderBody { OrderId = orderId };
        // Serialized separately for the same reason as in PostOrderAsync: the signed body must
        // match the sent body byte for byte.
        var bodyJson = JsonSerializer.Serialize(request, PolymarketJsonContext.Default.PolyCancelOrderBody);
        return await SendAsync<PolyCancelResponse>(HttpMethod.Delete, "/order",
            body: request,
            extraHeaders: L2Headers("DELETE", "/order", bodyJson),
            ct: ct);
    }

    /// <summary>
    /// Read one order's state (<c>GET /data/order/{id}</c>).
    /// </summary>
    public async Task<ApiResponse<PolyOpenOrder>> GetOrderAsync(string orderId, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<PolyOpenOrder>.Fail("Not authenticated");

        // The order id is part of the path, so it is covered by the HMAC.
        var path = $"/data/order/{orderId}";
        return await SendAsync<PolyOpenOrder>(HttpMethod.Get, path,
            extraHeaders: L2Headers("GET", path),
            ct: ct);
    }

    /// <summary>
    /// Fetch the authenticated wallet's open orders (<c>GET /data/orders</c>) — every order
    /// across markets when <paramref name="market"/> is null. A missing page reads as an empty list.
    /// </summary>
    public async Task<ApiResponse<List<PolyOpenOrder>>> FetchOpenOrdersAsync(string? market = null, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<List<PolyOpenOrder>>.Fail("Not authenticated");

        var query = new List<(string, string)>();
        // An empty market string is treated like null: no filter, all markets.
        if (!string.IsNullOrEmpty(market)) query.Add(("market", market));

        var answer = await SendAsync<PolyOrdersPage>(HttpMethod.Get, "/data/orders",
            filters: query,
            extraHeaders: L2Headers("GET", "/data/orders"),
            ct: ct);
        if (!answer.IsSuccess)
            return ApiResponse<List<PolyOpenOrder>>.Fail(answer.Error ?? "error", answer.ErrorCode);
        // A successful answer with no page or no data yields an empty list, not a failure.
        return ApiResponse<List<PolyOpenOrder>>.Success(answer.Data?.Data ?? []);
    }

    /// <summary>
    /// Fetch this account's own recent fills (<c>GET /data/trades</c>). The
    /// <paramref name="market"/> condition-id filter is server-side;
    /// <paramref name="assetId"/> scopes to one outcome token.
    /// </summary>
    public async Task<ApiResponse<List<PolyUserTrade>>> FetchUserTradesAsync(int limit = 100, string? market = null, string? assetId = null, CancellationToken ct = default)
    {
        if (_creds is null || _signerAddress is null)
            return ApiResponse<List<PolyUserTrade>>.Fail("Not authenticated");

        // Limit is always sent. The market and asset filters are added only when non-empty.
        var query = new List<(string, string)> { ("limit", limit.ToString()) };
        if (!string.IsNullOrEmpty(market)) query.Add(("market", market));
        if (!string.IsNullOrEmpty(assetId)) query.Add(("asset_id", assetId));

        var answer = await SendAsync<PolyTradesPage>(HttpMethod.Get, "/data/trades",
            filters: query,
            extraHeaders: L2Headers("GET", "/data/trades"),
            ct: ct);
        if (!answer.IsSuccess)
            return ApiResponse<List<PolyUserTrade>>.Fail(answer.Error ?? "error", answer.ErrorCode);
        return ApiResponse<List<PolyUserTrade>>.Success(answer.Data?.Data ?? []);
    }

    // ---- auth plumbing ------------------------------------------------------

    private async Task<ApiResponse<PolyApiKeyResponse>> L1RequestAsync(HttpMethod method, string path,
        string privateKey, long chainId, CancellationToken ct)
    {
        // Unix seconds. The signature and the POLY_TIMESTAMP header must use this same value.
        var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var headers = new[]
        {
            ("POLY_ADDRESS", _signerAddress!),
            ("POLY_SIGNATURE", PolyAuth.SignClobAuth(privateKey, chainId, timestamp, 0)),
            ("POLY_TIMESTAMP", timestamp.ToString()),
            ("POLY_NONCE", 0.ToString())
        };
        return await SendAsync<PolyApiKeyResponse>(method, path, extraHeaders: headers, ct: ct);
    }

    /// <summary>
    /// Needs _creds to be non-null, so call it only after the authentication check. The timestamp
    /// is taken when the headers are built, just before the send.
    /// </summary>
    private IEnumerable<(string Key, string Value)> L2Headers(string method, string requestPath, string? body = null)
    {
        var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Signs the request path without its query string. The body is signed only when one is
        // passed.
        var signature = PolyAuth.BuildHmac(_creds!.Secret, timestamp, method, requestPath, body);
        return
        [
            ("POLY_ADDRESS", _signerAddress!),
            ("POLY_SIGNATURE", signature),
            ("POLY_TIMESTAMP", timestamp.ToString()),
            ("POLY_API_KEY", _creds.ApiKey),
            ("POLY_PASSPHRASE", _creds.Passphrase)
        ];
    }
}
