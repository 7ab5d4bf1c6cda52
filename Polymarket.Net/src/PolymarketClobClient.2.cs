/*
 * Wraps the exchange's order-book host: public market and book reads, and wallet-authenticated
 * trading. AuthenticateAsync must run first. It derives the signer address, makes a signed L1
 * call, and stores the returned L2 key, secret and passphrase. Every trading, balance and order
 * method checks that stored state and returns a failure or null without it. Each of those calls
 * passes L2Headers as extra headers, because ApplyAuth adds nothing.
 */
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Polymarket.Net.Api;
using Polymarket.Net.Orders;
using Polymarket.Net.Signing;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using Microsoft.Extensions.Logging;

namespace Polymarket.Net;

/// <summary>
/// The CLOB half of Polymarket: market and book reads, and — once L1 auth has run — the
/// trading surface on the same host.
/// </summary>
public sealed class PolymarketClobClient : RestClientBase
{
    public const string MainnetUri = "https://clob.polymarket.com";

    // L2 credentials the L1 call returns; without them the trading routes refuse rather than
    // send an anonymous signed order.
    private PolyApiCreds? _creds;
    /// <summary>
    /// Set at the start of AuthenticateAsync, before any network call, so it stays set even when
    /// authentication later fails; IsAuthenticated looks only at _creds.
    /// </summary>
    private string? _signerAddress;

    public PolymarketClobClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout) { }

    protected override IJsonTypeInfoResolver TypeInfoResolver => PolymarketJsonContext.Default;
    protected override string MeterSource => "Polymarket CLOB";

    /// <summary>
    /// Left empty: every authenticated call builds its own headers, because the signature depends
    /// on the path and body of that call.
    /// </summary>
    protected override void ApplyAuth(HttpRequestMessage request) { }

    /// <summary>
    /// Reads the error body. Example: {"error":"not enough balance"} yields ("not enough balance",
    /// "REFUSED"). If a string "code" field is present, its value replaces "REFUSED".
    /// </summary>
    protected override (string Code, string? ProviderCode)? ParseError(string body, HttpStatusCode status)
    {
        try
        {
            using var doc = JsonDocument.Parse(body);
            // Only a string "error" counts; a missing or non-string one falls to null, which
            // leaves the base class's default handling.
            if (doc.RootElement.TryGetProperty("error", out var e) && e.ValueKind == JsonValueKind.String)
            {
                var code = doc.RootElement.TryGetProperty("code", out var c) && c.ValueKind == JsonValueKind.String
                    ? c.GetString()
                    : null;
                return (e.GetString() ?? "error", string.IsNullOrEmpty(code) ? "REFUSED" : code);
            }
        }
        catch (JsonException)
        {
            // Non-JSON error body; fall through to the default.
        }
        return null;
    }

    public Task<ApiResponse<ClobMarket>> FetchMarketAsync(string conditionId, CancellationToken ct = default)
        => SendAsync<ClobMarket>(HttpMethod.Get, "/markets/" + conditionId, ct: ct);

    public Task<ApiResponse<ClobBook>> FetchBookAsync(string tokenId, CancellationToken ct = default)
        => SendAsync<ClobBook>(HttpMethod.Get, "/book", query: [("token_id", tokenId)], ct: ct);

    /// <summary>True once L1 auth has handed back L2 credentials.</summary>
    public bool IsAuthenticated => _creds != null;

    /// <summary>
    /// Mints the L2 API key from the wallet: derive the deterministic key first (idempotent), minting
    /// a new one only as a fallback. Returns the failure reason, or null on success.
    /// </summary>
    public async Task<string?> AuthenticateAsync(string privateKey, long chainId, CancellationToken ct = default)
    {
        // Must come before L1RequestAsync, which reads _signerAddress for the POLY_ADDRESS header.
        _signerAddress = PolySigner.DeriveSignerAddress(privateKey);
        Logger.LogInformation("Polymarket L1 auth: signer {Signer} chain {Chain}", _signerAddress, chainId);

        var derived = await L1RequestAsync(HttpMethod.Get, "/auth/derive-api-key", privateKey, chainId, ct);
        var creds = derived.IsSuccess ? derived.Data : null;
        Logger.LogInformation("Polymarket derive-api-key: ok={Ok} creds={Creds} error={Error} code={Code}",
            derived.IsSuccess, derived.Data != null, derived.Error, derived.ErrorCode);
        // The derive error is kept as the fallback reason. A later create error overrides it, but
        // a create success makes the reason irrelevant.
        var reason = derived.Error;

        if (creds == null)
        {
            // Runs only when deriving gave no credentials, whether the call failed or succeeded
            // with an empty body.
            var created = await L1RequestAsync(HttpMethod.Post, "/auth/api-key", privateKey, chainId, ct);
            creds = created.Data;
            reason = created.Error ?? reason;
            Logger.LogInformation("Polymarket create-api-key: ok={Ok} creds={Creds} error={Error} code={Code}",
                created.IsSuccess, created.Data != null, created.Error, created.ErrorCode);
        }

        // The null-conditional check also covers creds itself being null. All three parts are
        // required, because L2Headers uses the secret for the HMAC and sends the key and
        // passphrase as headers.
        if (creds?.ApiKey == null || creds.Secret == null || creds.Passphrase == null)
        {
            // Keeps any earlier server error; the generic text is used only when no call reported
            // one.
            reason ??= "the answer carried no credentials";
            Logger.LogWarning("Polymarket L1 auth failed for {Signer}: {Reason}", _signerAddress, reason);
            return reason;
        }

        // Stored only after the full set is validated, so a failed attempt leaves any earlier
        // credentials in place.
        _creds = new PolyApiCreds(creds.ApiKey, creds.Secret, creds.Passphrase);
        Logger.LogInformation("Polymarket L2 credentials ready for {Signer}", _signerAddress);
        return null;
    }

    /// <summary>Spendable pUSD collateral funding <paramref name="signatureType"/>, in whole USD.</summary>
    public async Task<decimal?> FetchCollateralBalanceAsync(int signatureType, CancellationToken ct = default)
    {
        // Returns null rather than failing when unauthenticated, so callers cannot tell a missing
        // login from a failed request or an absent balance.
        if (_creds == null || _signerAddress == null)
            return null;

        var query = new List<(string Key, string Value)>
        {
            ("asset_type", "COLLATERAL"),
            ("signature_type", signatureType.ToString()),
        };
        // Only the bare path is signed; the query string is passed to SendAsync separately and is
        // not part of the HMAC input.
        var assert = L2Headers("GET", "/balance-allowance", null);
        var result = await SendAsync<PolyBalanceResponse>(HttpMethod.Get, "/balance-allowance", query: query, extraHeaders: assert, ct: ct);
        if (!result.IsSuccess)
        {
            Logger.LogWarning("Polymarket balance-allowance failed (sigType={Type}): {Error} code={Code}",
                signatureType, result.Error, result.ErrorCode);
            return null;
        }
        // A successful response with a missing or non-numeric balance string also yields null.
        if (!decimal.TryParse(result.Data?.Balance, out var raw))
        {
            Logger.LogWarning("Polymarket balance-allowance answered without a balance: {Body}", result.Data?.Balance ?? "(null)");
            return null;
        }
        // pUSD is a 6-dp ERC-20, so the answer arrives in base units: 59456 is $0.059456.
        const decimal alpha = 1_000_000m;
        var dollars = raw / alpha;
        Logger.LogInformation("Polymarket balance-allowance: raw={Raw} value={Value}", result.Data?.Balance, dollars);
        return dollars;
    }

    /// <summary>The conditional token balance for one outcome leg, in whole shares.</summary>
    public async Task<decimal?> FetchConditionalBalanceAsync(string tokenId, int signatureType, CancellationToken ct = default)
    {
        if (_creds == null || _signerAddress == null || string.IsNullOrEmpty(tokenId))
            return null;

        var query = new List<(string Key, string Value)>
        {
            ("asset_type", "CONDITIONAL"),
            ("token_id", tokenId),
            ("signature_type", signatureType.ToString()),
        };
        var assert = L2Headers("GET", "/balance-allowance", null);
        var result = await SendAsync<PolyBalanceResponse>(HttpMethod.Get, "/balance-allowance", query: query, extraHeaders: assert, ct: ct);
        // Folds the request failure and the parse failure into one check. For the log, the error
        // text falls back to the raw balance string when the request itself succeeded.
        if (!result.IsSuccess || !decimal.TryParse(result.Data?.Balance, out var raw))
        {
            Logger.LogWarning("Polymarket conditional balance failed for {Token}: {Error} code={Code}",
                tokenId, result.Error ?? result.Data?.Balance ?? "(no balance)", result.ErrorCode);
            return null;
        }
        // Same six-decimal scaling as the collateral balance: a raw 2500000 becomes 2.5 shares.
        const decimal alpha = 1_000_000m;
        var shares = raw / alpha;
        Logger.LogInformation("Polymarket conditional balance {Shares} shares of {Token}", shares, tokenId);
        return shares;
    }

    /// <summary>
    /// Asks the exchange to refresh its balance and allowance for one conditional token.
    /// </summary>
    public async Task<bool> RefreshConditionalAllowanceAsync(string tokenId, int signatureType, CancellationToken ct = default)
    {
        if (_creds == null || _signerAddress == null || string.IsNullOrEmpty(tokenId))
            return false;

        var query = new List<(string Key, string Value)>
        {
            ("asset_type", "CONDITIONAL"),
            ("token_id", tokenId),
            ("signature_type", signatureType.ToString()),
        };
        // Signed as "GET" to match the HttpMethod.Get sent below; the method string and the actual
        // verb must agree or the signature will not match.
        var assert = L2Headers("GET", "/balance-allowance/update", null);
        var result = await SendAsync<PolyBalanceResponse>(
            HttpMethod.Get, "/balance-allowance/update", query: query, extraHeaders: assert, ct: ct);
        if (!result.IsSuccess)
        {
            Logger.LogWarning("Polymarket allowance refresh failed for {Token}: {Error} code={Code}",
                tokenId, result.Error, result.ErrorCode);
        }
        // Only success is reported; the returned balance body is discarded.
        return result.IsSuccess;
    }

    public string? SignerAddress => _signerAddress;
    public PolyApiCreds? Credentials => _creds;

    public async Task<ApiResponse<PolyPlaceOrderResponse>> PlaceOrderAsync(
        string privateKey,
        string maker,
        string tokenId,
        bool buy,
        decimal sizeShares,
        decimal priceProb,
        decimal tick,
        bool negRisk,
        int signatureType,
        PolyNetwork network,
        string? builderCode,
        string orderType,
        CancellationToken ct = default)
    {
        // Checked before any signing, so an unauthenticated call never touches the private key.
        if (_creds == null || _signerAddress == null)
            return ApiResponse<PolyPlaceOrderResponse>.Fail("Not authenticated");

        // Order construction and signing are synchronous and happen outside the try/catch
        // in SendAsync, so exceptions here would escape RestClientBase. Catch and return failure.
        PolyOrderPayload order;
        PolyPlaceOrderRequest request;
        string body;
        try
        {
            // Tick configuration and amount conversion run inside the try, so their
            // ArgumentExceptions also become a "BAD_ORDER" failure. Exceptions of any other type
            // still propagate.
            var cfg = PolyOrderMath.ConfigForTick(tick);
            var (makerAmt, takerAmt) = PolyOrderMath.Amounts(buy, sizeShares, priceProb, cfg);
            order = PolyOrderBuilder.Build(
                privateKey,
                maker,
                tokenId,
                buy,
                makerAmt,
                takerAmt,
                signatureType,
                network,
                negRisk,
                builderCode: builderCode);
        }
        catch (ArgumentException ex)
        {
            return ApiResponse<PolyPlaceOrderResponse>.Fail(ex.Message, "BAD_ORDER");
        }

        // The owner field is the L2 API key, not the wallet address; this is why _creds must be
        // non-null here.
        request = new PolyPlaceOrderRequest
        {
            Order = order,
            Owner = _creds.ApiKey,
            OrderType = orderType,
        };

        // The HMAC must be computed against the exact bytes we will send, so both the auth
        // path and the HTTP body are serialized here from the same request object.
        body = JsonSerializer.Serialize(request, PolymarketJsonContext.Default.PolyPlaceOrderRequest);

        // The serialized string goes only into the signature, and the request object is handed to
        // SendAsync as the body.
        return await SendAsync<PolyPlaceOrderResponse>(
            HttpMethod.Post,
            "/order",
            body: request,
            extraHeaders: L2Headers("POST", "/order", body),
            ct: ct);
    }

    /// <summary>
    /// The cancel body is serialized once for the signature, mirroring PlaceOrderAsync, because a
    /// DELETE here carries a JSON body that the HMAC covers.
    /// </summary>
    public async Task<ApiResponse<PolyCancelResponse>> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        if (_creds == null || _signerAddress == null)
            return ApiResponse<PolyCancelResponse>.Fail("Not authenticated");

        var body = new PolyCancelOrderBody { OrderId = orderId };
        var json = JsonSerializer.Serialize(body, PolymarketJsonContext.Default.PolyCancelOrderBody);
        return await SendAsync<PolyCancelResponse>(
            HttpMethod.Delete,
            "/order",
            body: body,
            extraHeaders: L2Headers("DELETE", "/order", json),
            ct: ct);
    }

    /// <summary>Single order by id — used to learn fill progress.</summary>
    public async Task<ApiResponse<PolyOpenOrder>> GetOrderAsync(string orderId, CancellationToken ct = default)
    {
        if (_creds == null || _signerAddress == null)
            return ApiResponse<PolyOpenOrder>.Fail("Not authenticated");

        // The order id is appended to the path, so it is part of the signed request path.
        const string path = "/data/order/";
        var requestPath = path + orderId;
        return await SendAsync<PolyOpenOrder>(
            HttpMethod.Get,
            requestPath,
            extraHeaders: L2Headers("GET", requestPath),
            ct: ct);
    }

    /// <summary>
    /// Unwraps the page envelope into its list. A successful response with no data becomes an empty
    /// list rather than a failure.
    /// </summary>
    public async Task<ApiResponse<List<PolyOpenOrder>>> FetchOpenOrdersAsync(CancellationToken ct = default)
    {
        if (_creds == null || _signerAddress == null)
            return ApiResponse<List<PolyOpenOrder>>.Fail("Not authenticated");

        const string path = "/data/orders";
        var response = await SendAsync<PolyOrdersPage>(
            HttpMethod.Get,
            path,
            extraHeaders: L2Headers("GET", path),
            ct: ct);

        // Re-wraps the failure in the list type, keeping the error code; a null message becomes
        // "error".
        if (!response.IsSuccess)
            return ApiResponse<List<PolyOpenOrder>>.Fail(response.Error ?? "error", response.ErrorCode);

        return ApiResponse<List<PolyOpenOrder>>.Success(response.Data?.Data ?? []);
    }

    /// <summary>Persisted L2 trade history — fee and maker role per fill.</summary>
    public async Task<ApiResponse<List<PolyUserTrade>>> FetchUserTradesAsync(
        int limit = 100,
        string? market = null,
        string? assetId = null,
        CancellationToken ct = default)
    {
        if (_creds == null || _signerAddress == null)
            return ApiResponse<List<PolyUserTrade>>.Fail("Not authenticated");

        // Limit is always sent; the market and asset filters are added only when non-empty, so
        // null and "" both mean no filter.
        var query = new List<(string Key, string Value)> { ("limit", limit.ToString()) };
        if (!string.IsNullOrEmpty(market))
            query.Add(("market", market));
        if (!string.IsNullOrEmpty(assetId))
            query.Add(("asset_id", assetId));

        // As with balances, the signature covers the path alone, not the filter query.
        const string path = "/data/trades";
        var response = await SendAsync<PolyTradesPage>(
            HttpMethod.Get,
            path,
            query: query,
            extraHeaders: L2Headers("GET", path),
            ct: ct);

        if (!response.IsSuccess)
            return ApiResponse<List<PolyUserTrade>>.Fail(response.Error ?? "error", response.ErrorCode);

        return ApiResponse<List<PolyUserTrade>>.Success(response.Data?.Data ?? []);
    }

    /// <summary>A signed L1 call: the GET derives the key the wallet already owns, the POST creates a new one.</summary>
    private async Task<ApiResponse<PolyApiKeyResponse>> L1RequestAsync(
        HttpMethod method, string path, string privateKey, long chainId, CancellationToken ct)
    {
        // Sent in seconds.
        var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The same value is both signed and sent as POLY_NONCE, so the header and the signature
        // always agree.
        const int nonce = 0;
        (string Key, string Value)[] extraHeaders =
        [
            ("POLY_ADDRESS", _signerAddress!),
            ("POLY_SIGNATURE", PolyAuth.SignClobAuth(privateKey, chainId, timestamp, nonce)),
            ("POLY_TIMESTAMP", timestamp.ToString()),
            ("POLY_NONCE", nonce.ToString()),
        ];

        // Uses _signerAddress with the null-forgiving operator; this is valid only because
        // AuthenticateAsync sets it beforehand.
        return await SendAsync<PolyApiKeyResponse>(method, path, extraHeaders: extraHeaders, ct: ct);
    }

    /// <summary>
    /// Builds a fresh timestamp per call, so headers must be generated right before sending and not
    /// reused. The _creds null-forgiving access relies on every caller having checked _creds first,
    /// which each public caller does.
    /// </summary>
    private IEnumerable<(string Key, string Value)> L2Headers(string method, string requestPath, string? body = null)
    {
        var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The body is null for GETs. For POST and DELETE, it must be the exact JSON string that
        // the caller serialized.
        var auth = PolyAuth.BuildHmac(_creds!.Secret, timestamp, method, requestPath, body);
        return
        [
            ("POLY_ADDRESS", _signerAddress!),
            ("POLY_SIGNATURE", auth),
            ("POLY_TIMESTAMP", timestamp.ToString()),
            ("POLY_API_KEY", _creds.ApiKey),
            ("POLY_PASSPHRASE", _creds.Passphrase),
        ];
    }
}
