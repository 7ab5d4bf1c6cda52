/*
 * Defines the request and response shapes for market and event listings, the order book and order
 * API, and account positions and trades, each mapped to JSON field names by JsonPropertyName. They
 * are serialized through PolymarketJsonContext, so letter case, quoted numbers and null omission
 * follow that context's options. Most types are positional records that the serializer fills
 * through their constructors, and a field missing from the JSON gets the parameter's default
 * value: null, false or 0. PolyOrderPayload and PolyOpenOrder use settable properties instead.
 * GammaMarket keeps outcomes, outcome prices and CLOB token ids as single strings, which callers
 * must split or parse themselves.
 */
using System.Collections.Generic;
using System.Numerics;
using System.Text.Json;
using System.Text.Json.Serialization;
using GalmeLia.Crypto;

namespace Polymarket.Net.Api;

// ---------------------------------------------------------------------------
// Gamma API (public) — markets, events, search
// ---------------------------------------------------------------------------

public record GammaMarket(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("question")] string Question,
    [property: JsonPropertyName("conditionId")] string ConditionId,
    [property: JsonPropertyName("slug")] string Slug,
    [property: JsonPropertyName("outcomes")] string Outcomes,
    [property: JsonPropertyName("outcomePrices")] string OutcomePrices,
    [property: JsonPropertyName("clobTokenIds")] string ClobTokenIds,
    [property: JsonPropertyName("volume")] decimal Volume,
    [property: JsonPropertyName("volumeNum")] decimal VolumeNum,
    [property: JsonPropertyName("liquidity")] decimal Liquidity,
    [property: JsonPropertyName("liquidityNum")] decimal LiquidityNum,
    [property: JsonPropertyName("endDate")] string EndDate,
    [property: JsonPropertyName("startDate")] string StartDate,
    [property: JsonPropertyName("active")] bool Active,
    [property: JsonPropertyName("closed")] bool Closed,
    [property: JsonPropertyName("description")] string Description,
    [property: JsonPropertyName("restricted")] bool Restricted,
    [property: JsonPropertyName("enableOrderBook")] bool EnableOrderBook,
    [property: JsonPropertyName("bestBid")] decimal? BestBid,
    [property: JsonPropertyName("bestAsk")] decimal? BestAsk,
    [property: JsonPropertyName("lastTradePrice")] decimal? LastTradePrice,
    [property: JsonPropertyName("spread")] decimal? Spread,
    [property: JsonPropertyName("events")] GammaEvent[]? Events);

/// <summary>
/// Event record returned in lists, singly, inside search results and nested under
/// GammaMarket.Events. Its dates stay strings, so deserialization neither parses nor checks them.
/// </summary>
public record GammaEvent(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("ticker")] string Ticker,
    [property: JsonPropertyName("slug")] string Slug,
    [property: JsonPropertyName("title")] string Title,
    [property: JsonPropertyName("description")] string Description,
    [property: JsonPropertyName("startDate")] string StartDate,
    [property: JsonPropertyName("creationDate")] string CreationDate,
    [property: JsonPropertyName("endDate")] string EndDate,
    [property: JsonPropertyName("active")] bool Active,
    [property: JsonPropertyName("closed")] bool Closed,
    [property: JsonPropertyName("volume")] decimal Volume,
    [property: JsonPropertyName("liquidity")] decimal Liquidity,
    [property: JsonPropertyName("featured")] bool Featured,
    [property: JsonPropertyName("restricted")] bool Restricted);

/// <summary>
/// Search response wrapper in which every member is nullable, so an absent events, tags or
/// pagination field yields null rather than an empty array.
/// </summary>
public record GammaSearchResult(
    [property: JsonPropertyName("events")] GammaEvent[]? Events,
    [property: JsonPropertyName("tags")] GammaTag[]? Tags,
    [property: JsonPropertyName("pagination")] GammaPagination? Pagination);

/// <summary>
/// Search paging info. When hasMore is absent it reads as false and totalResults reads as 0,
/// because missing constructor arguments take their defaults.
/// </summary>
public record GammaPagination(
    [property: JsonPropertyName("hasMore")] bool HasMore,
    [property: JsonPropertyName("totalResults")] int TotalResults);

/// <summary>
/// Sport row keyed by snake_case names such as date_created. Case-insensitive matching covers
/// letter case only, so the underscore must appear exactly as written. Tags is a single string, not
/// an array. Id is an int, which a quoted number still fills because the context allows reading
/// numbers from strings.
/// </summary>
public record GammaSportRow(
    [property: JsonPropertyName("id")] int Id,
    [property: JsonPropertyName("sport")] string Sport,
    [property: JsonPropertyName("image")] string Image,
    [property: JsonPropertyName("resolution")] string Resolution,
    [property: JsonPropertyName("ordering")] string Ordering,
    [property: JsonPropertyName("tags")] string Tags,
    [property: JsonPropertyName("series")] string? Series,
    [property: JsonPropertyName("date_created")] string DateCreated);

/// <summary>
/// Tag entry used in search results and in single and list tag responses. Id is a string, so a bare
/// JSON number in that field fails to read: string-to-number reading does not work in the other
/// direction.
/// </summary>
public record GammaTag(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("label")] string Label,
    [property: JsonPropertyName("slug")] string Slug);

// ---------------------------------------------------------------------------
// CLOB API (public + L2) — prices, order book, trading
// ---------------------------------------------------------------------------

public record ClobMarket(
    [property: JsonPropertyName("condition_id")] string ConditionId,
    [property: JsonPropertyName("tokens")] ClobToken[] Tokens,
    [property: JsonPropertyName("rewards")] object? Rewards,
    [property: JsonPropertyName("min_incentive_size")] decimal? MinIncentiveSize,
    [property: JsonPropertyName("max_incentive_spread")] decimal? MaxIncentiveSpread,
    [property: JsonPropertyName("active")] bool Active,
    [property: JsonPropertyName("closed")] bool Closed,
    [property: JsonPropertyName("archived")] bool Archived,
    [property: JsonPropertyName("accepting_orders")] bool AcceptingOrders,
    [property: JsonPropertyName("minimum_order_size")] decimal MinimumOrderSize,
    [property: JsonPropertyName("minimum_tick_size")] decimal MinimumTickSize,
    [property: JsonPropertyName("tags")] string[]? Tags,
    [property: JsonPropertyName("neg_risk")] bool NegRisk,
    [property: JsonPropertyName("neg_risk_market_id")] string? NegRiskMarketId,
    [property: JsonPropertyName("fee_rate_bps")] decimal FeeRateBps);

/// <summary>
/// One outcome of a ClobMarket. Winner is nullable, so an absent or null winner stays null instead
/// of reading as false.
/// </summary>
public record ClobToken(
    [property: JsonPropertyName("token_id")] string TokenId,
    [property: JsonPropertyName("outcome")] string Outcome,
    [property: JsonPropertyName("price")] decimal Price,
    [property: JsonPropertyName("winner")] bool? Winner);

/// <summary>
/// Order book snapshot for one asset, with bids and asks as arrays of price and size levels and
/// Timestamp and Hash kept as strings. The levels keep the order they have in the response, since
/// nothing here sorts them.
/// </summary>
public record ClobBook(
    [property: JsonPropertyName("market")] string Market,
    [property: JsonPropertyName("asset_id")] string AssetId,
    [property: JsonPropertyName("timestamp")] string Timestamp,
    [property: JsonPropertyName("bids")] ClobOrderBookLevel[] Bids,
    [property: JsonPropertyName("asks")] ClobOrderBookLevel[] Asks,
    [property: JsonPropertyName("hash")] string Hash);

/// <summary>
/// A single book level. Price and size read as decimal, so string-encoded values such as "0.52"
/// also parse under the context's number handling.
/// </summary>
public record ClobOrderBookLevel(
    [property: JsonPropertyName("price")] decimal Price,
    [property: JsonPropertyName("size")] decimal Size);

// ---------------------------------------------------------------------------
// Private L2 HMAC responses
// ---------------------------------------------------------------------------

public record PolyApiKeyResponse(
    [property: JsonPropertyName("apiKey")] string ApiKey,
    [property: JsonPropertyName("secret")] string Secret,
    [property: JsonPropertyName("passphrase")] string Passphrase);

/// <summary>
/// Balance is read through PolyDecimalConverter, which replaces the context's default number
/// handling for this field.
/// </summary>
public record PolyBalanceResponse(
    [property: JsonPropertyName("balance"), JsonConverter(typeof(PolyDecimalConverter))]
    decimal Balance);

/// <summary>
/// Deployment status for an address. IsDeployed defaults to false when the field is absent.
/// </summary>
public record PolyDeployedResponse(
    [property: JsonPropertyName("address")] string Address,
    [property: JsonPropertyName("isDeployed")] bool IsDeployed,
    [property: JsonPropertyName("status")] string Status);

/// <summary>
/// Body for placing an order: the payload, plus owner and order type sent as plain strings.
/// </summary>
public record PolyPlaceOrderRequest(
    [property: JsonPropertyName("order")] PolyOrderPayload Order,
    [property: JsonPropertyName("owner")] string Owner,
    [property: JsonPropertyName("orderType")] string OrderType);

/// <summary>
/// Order payload built by setting properties rather than through a constructor. Amounts, nonce,
/// expiration and fee rate are strings and are written as JSON strings, while Salt and
/// SignatureType are written as JSON numbers.
/// </summary>
public record PolyOrderPayload
{
    /// <summary>
    /// Salt is a decimal, so it is written as a JSON number and keeps at most 28 to 29 significant
    /// digits.
    /// </summary>
    [JsonPropertyName("salt")] public decimal Salt { get; set; }
    [JsonPropertyName("maker")] public string Maker { get; set; }
    [JsonPropertyName("signer")] public string Signer { get; set; }
    [JsonPropertyName("taker")] public string Taker { get; set; }
    /// <summary>
    /// TokenId is a string, so the id is carried as text with no numeric range limit.
    /// </summary>
    [JsonPropertyName("tokenId")] public string TokenId { get; set; }
    [JsonPropertyName("makerAmount")] public string MakerAmount { get; set; }
    [JsonPropertyName("takerAmount")] public string TakerAmount { get; set; }
    /// <summary>
    /// Side is free text, and nothing here restricts its values.
    /// </summary>
    [JsonPropertyName("side")] public string Side { get; set; }
    [JsonPropertyName("expiration")] public string Expiration { get; set; }
    [JsonPropertyName("nonce")] public string Nonce { get; set; }
    [JsonPropertyName("feeRateBps")] public string FeeRateBps { get; set; }
    /// <summary>
    /// SignatureType is an int and is always written, even when it is 0, because only nulls are
    /// skipped.
    /// </summary>
    [JsonPropertyName("signatureType")] public int SignatureType { get; set; }
    /// <summary>
    /// Signature, Timestamp, Metadata and Builder are nullable. When left null they are dropped
    /// from the written JSON, because the context ignores nulls when writing.
    /// </summary>
    [JsonPropertyName("signature")] public string? Signature { get; set; }
    [JsonPropertyName("timestamp")] public long? Timestamp { get; set; }
    [JsonPropertyName("metadata")] public string? Metadata { get; set; }
    [JsonPropertyName("builder")] public string? Builder { get; set; }
}

/// <summary>
/// Place-order result. Success defaults to false if absent, and OrderId, Status, the amounts and
/// ErrorMsg are nullable, so any of them may come back as null.
/// </summary>
public record PolyPlaceOrderResponse(
    [property: JsonPropertyName("success")] bool Success,
    [property: JsonPropertyName("orderID")] string? OrderId,
    [property: JsonPropertyName("status")] string? Status,
    [property: JsonPropertyName("makingAmount")] decimal? MakingAmount,
    [property: JsonPropertyName("takingAmount")] decimal? TakingAmount,
    [property: JsonPropertyName("errorMsg")] string? ErrorMsg
);

/// <summary>
/// Cancel result with a list of strings under canceled and a string-to-string map under
/// not_canceled. Both are null when absent.
/// </summary>
public record PolyCancelResponse(
    [property: JsonPropertyName("canceled")] List<string>? Canceled,
    [property: JsonPropertyName("not_canceled")] Dictionary<string, string>? NotCanceled);

/// <summary>
/// Cancel request body carrying a single id under the orderID key.
/// </summary>
public record PolyCancelOrderBody([property: JsonPropertyName("orderID")] string OrderId);

/// <summary>
/// Open order with settable properties that are all nullable, so any missing field leaves null.
/// Price and sizes use the context's decimal reading without the custom converters, and created_at
/// is read as a long.
/// </summary>
public record PolyOpenOrder
{
    [JsonPropertyName("id")] public string? Id { get; set; }
    [JsonPropertyName("status")] public string? Status { get; set; }
    [JsonPropertyName("side")] public string? Side { get; set; }
    [JsonPropertyName("price")] public decimal? Price { get; set; }
    [JsonPropertyName("original_size")] public decimal? OriginalSize { get; set; }
    [JsonPropertyName("size_matched")] public decimal? SizeMatched { get; set; }
    [JsonPropertyName("market")] public string? Market { get; set; }
    [JsonPropertyName("asset_id")] public string? AssetId { get; set; }
    [JsonPropertyName("outcome")] public string? Outcome { get; set; }
    [JsonPropertyName("created_at")] public long? CreatedAt { get; set; }
}

/// <summary>
/// One page of open orders. Limit and Count pass through PolyLongConverter, and next_cursor is kept
/// as an opaque string.
/// </summary>
public record PolyOrdersPage(
    [property: JsonPropertyName("limit"), JsonConverter(typeof(PolyLongConverter))] long? Limit,
    [property: JsonPropertyName("count"), JsonConverter(typeof(PolyLongConverter))] long? Count,
    [property: JsonPropertyName("next_cursor")] string? NextCursor,
    [property: JsonPropertyName("data")] List<PolyOpenOrder>? Data);

/// <summary>
/// Trade record for the account in which every member is nullable. Size, fee rate, price and bucket
/// index go through PolyDecimalConverter, and match_time and last_update go through
/// PolyLongConverter as longs. Maker orders nest as PolyMakerOrder entries.
/// </summary>
public record PolyUserTrade(
    [property: JsonPropertyName("id")] string? Id,
    [property: JsonPropertyName("taker_order_id")] string? TakerOrderId,
    [property: JsonPropertyName("market")] string? Market,
    [property: JsonPropertyName("asset_id")] string? AssetId,
    [property: JsonPropertyName("side")] string? Side,
    [property: JsonPropertyName("size"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Size,
    [property: JsonPropertyName("fee_rate_bps"), JsonConverter(typeof(PolyDecimalConverter))] decimal? FeeRateBps,
    [property: JsonPropertyName("price"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Price,
    [property: JsonPropertyName("status")] string? Status,
    [property: JsonPropertyName("match_time"), JsonConverter(typeof(PolyLongConverter))] long? MatchTime,
    [property: JsonPropertyName("last_update"), JsonConverter(typeof(PolyLongConverter))] long? LastUpdate,
    [property: JsonPropertyName("outcome")] string? Outcome,
    [property: JsonPropertyName("bucket_index"), JsonConverter(typeof(PolyDecimalConverter))] decimal? BucketIndex,
    [property: JsonPropertyName("owner")] string? Owner,
    [property: JsonPropertyName("maker_address")] string? MakerAddress,
    [property: JsonPropertyName("transaction_hash")] string? TransactionHash,
    [property: JsonPropertyName("match_status")] string? MatchStatus,
    [property: JsonPropertyName("maker_orders")] List<PolyMakerOrder>? MakerOrders,
    [property: JsonPropertyName("trader_side")] string? TraderSide);

/// <summary>
/// Trade page with the same limit, count, cursor and data layout as PolyOrdersPage.
/// </summary>
public record PolyTradesPage(
    [property: JsonPropertyName("limit"), JsonConverter(typeof(PolyLongConverter))] long? Limit,
    [property: JsonPropertyName("count"), JsonConverter(typeof(PolyLongConverter))] long? Count,
    [property: JsonPropertyName("next_cursor")] string? NextCursor,
    [property: JsonPropertyName("data")] List<PolyUserTrade>? Data);

/// <summary>
/// Maker side of a trade, listed under PolyUserTrade.MakerOrders. Matched amount, price and fee
/// rate read through PolyDecimalConverter.
/// </summary>
public record PolyMakerOrder(
    [property: JsonPropertyName("order_id")] string? OrderId,
    [property: JsonPropertyName("maker_address")] string? MakerAddress,
    [property: JsonPropertyName("owner")] string? Owner,
    [property: JsonPropertyName("matched_amount"), JsonConverter(typeof(PolyDecimalConverter))] decimal? MatchedAmount,
    [property: JsonPropertyName("price"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Price,
    [property: JsonPropertyName("fee_rate_bps"), JsonConverter(typeof(PolyDecimalConverter))] decimal? FeeRateBps,
    [property: JsonPropertyName("outcome")] string? Outcome,
    [property: JsonPropertyName("side")] string? Side);

/// <summary>
/// Position row with every field nullable. Each size, value, price, PnL and percentage figure uses
/// PolyDecimalConverter, while OutcomeIndex is a plain int? and EndDate stays a string.
/// </summary>
public record PolyPosition(
    [property: JsonPropertyName("proxyWallet")] string? ProxyWallet,
    [property: JsonPropertyName("conditionId")] string? ConditionId,
    [property: JsonPropertyName("outcomeIndex")] int? OutcomeIndex,
    [property: JsonPropertyName("title")] string? Title,
    [property: JsonPropertyName("slug")] string? Slug,
    [property: JsonPropertyName("outcome")] string? Outcome,
    [property: JsonPropertyName("size"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Size,
    [property: JsonPropertyName("avgPrice"), JsonConverter(typeof(PolyDecimalConverter))] decimal? AvgPrice,
    [property: JsonPropertyName("initialValue"), JsonConverter(typeof(PolyDecimalConverter))] decimal? InitialValue,
    [property: JsonPropertyName("currentValue"), JsonConverter(typeof(PolyDecimalConverter))] decimal? CurrentValue,
    [property: JsonPropertyName("cashPnl"), JsonConverter(typeof(PolyDecimalConverter))] decimal? CashPnl,
    [property: JsonPropertyName("percentPnl"), JsonConverter(typeof(PolyDecimalConverter))] decimal? PercentPnl,
    [property: JsonPropertyName("totalBought"), JsonConverter(typeof(PolyDecimalConverter))] decimal? TotalBought,
    [property: JsonPropertyName("realizedPnl"), JsonConverter(typeof(PolyDecimalConverter))] decimal? RealizedPnl,
    [property: JsonPropertyName("percentRealizedPnl"), JsonConverter(typeof(PolyDecimalConverter))] decimal? PercentRealizedPnl,
    [property: JsonPropertyName("curPrice"), JsonConverter(typeof(PolyDecimalConverter))] decimal? CurPrice,
    [property: JsonPropertyName("endDate")] string? EndDate,
    [property: JsonPropertyName("redeemable")] bool? Redeemable);

/// <summary>
/// Closed position in which Cur and RealizedPnl are read through PolyDecimalConverter.
/// </summary>
public record PolyClosedPosition(
    [property: JsonPropertyName("proxyWallet")] string? ProxyWallet,
    [property: JsonPropertyName("cur"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Cur,
    [property: JsonPropertyName("outcome")] string? Outcome,
    [property: JsonPropertyName("realizedPnl"), JsonConverter(typeof(PolyDecimalConverter))] decimal? RealizedPnl,
    [property: JsonPropertyName("title")] string? Title,
    [property: JsonPropertyName("slug")] string? Slug);

/// <summary>
/// Public profile. Users is a list of untyped objects, so each entry deserializes as a JsonElement
/// rather than a typed record.
/// </summary>
public record PolyPublicProfile(
    [property: JsonPropertyName("name")] string? Name,
    [property: JsonPropertyName("pseudonym")] string? Pseudonym,
    [property: JsonPropertyName("proxyWallet")] string? ProxyWallet,
    [property: JsonPropertyName("bio")] string? Bio,
    [property: JsonPropertyName("profileImage")] string? ProfileImage,
    [property: JsonPropertyName("profileImageOptimized")] string? ProfileImageOptimized,
    [property: JsonPropertyName("verifiedBadge")] bool? VerifiedBadge,
    [property: JsonPropertyName("createdAt")] string? CreatedAt,
    [property: JsonPropertyName("users")] List<object>? Users);

/// <summary>
/// Trade row that maps the asset field to AssetId. OutcomeIndex reads as a decimal through
/// PolyDecimalConverter, unlike PolyPosition's int?, and BlockNumber and Timestamp use
/// PolyLongConverter.
/// </summary>
public record PolyTrade(
    [property: JsonPropertyName("blockNumber"), JsonConverter(typeof(PolyLongConverter))] long? BlockNumber,
    [property: JsonPropertyName("conditionId")] string? ConditionId,
    [property: JsonPropertyName("eventId")] string? EventId,
    [property: JsonPropertyName("eventSlug")] string? EventSlug,
    [property: JsonPropertyName("icon")] string? Icon,
    [property: JsonPropertyName("name")] string? Name,
    [property: JsonPropertyName("outcome")] string? Outcome,
    [property: JsonPropertyName("outcomeIndex"), JsonConverter(typeof(PolyDecimalConverter))] decimal? OutcomeIndex,
    [property: JsonPropertyName("price"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Price,
    [property: JsonPropertyName("profileImage")] string? ProfileImage,
    [property: JsonPropertyName("profileImageOptimized")] string? ProfileImageOptimized,
    [property: JsonPropertyName("proxyWallet")] string? ProxyWallet,
    [property: JsonPropertyName("pseudonym")] string? Pseudonym,
    [property: JsonPropertyName("side")] string? Side,
    [property: JsonPropertyName("size"), JsonConverter(typeof(PolyDecimalConverter))] decimal? Size,
    [property: JsonPropertyName("slug")] string? Slug,
    [property: JsonPropertyName("asset")] string? AssetId,
    [property: JsonPropertyName("timestamp"), JsonConverter(typeof(PolyLongConverter))] long? Timestamp,
    [property: JsonPropertyName("title")] string? Title,
    [property: JsonPropertyName("transactionHash")] string? TransactionHash);
