using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Trade executed by the authenticated user (raw API response).
/// </summary>
public sealed record PolyUserTrade
{
    /// <summary>
    /// Unique trade identifier
    /// </summary>
    [JsonPropertyName("id")]
    public required string Id { get; init; }
    /// <summary>
    /// Taker order/fill identifier from Bridge
    /// </summary>
    [JsonPropertyName("taker_order_id")]
    public required string TakerOrderId { get; init; }
    /// <summary>
    /// Market identifier
    /// </summary>
    [JsonPropertyName("market")]
    public required string Market { get; init; }
    /// <summary>
    /// Asset ID (token ID) that was traded
    /// </summary>
    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }
    /// <summary>
    /// Whether the authenticated user was the BUY or SELL side for this trade
    /// </summary>
    [JsonPropertyName("side"), JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }
    /// <summary>
    /// Fill size for the authenticated user's side
    /// </summary>
    [JsonPropertyName("size")]
    public required decimal Size { get; init; }
    /// <summary>
    /// Fee enforced by the exchange for the order. The maximum fee rate (in basis points) that the user is willing to pay for the trade.
    /// </summary>
    [JsonPropertyName("fee_rate_bps")]
    public string? FeeRateBps { get; init; }
    /// <summary>
    /// Execution price
    /// </summary>
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }
    /// <summary>
    /// Trade lifecycle status
    /// </summary>
    [JsonPropertyName("status"), JsonConverter(typeof(JsonStringEnumConverter<PolyTradeStatus>))]
    public required PolyTradeStatus Status { get; init; }
    /// <summary>
    /// Time trade was matched. Unix timestamp in seconds.
    /// </summary>
    [JsonPropertyName("match_time")]
    public required long MatchTime { get; init; }
    /// <summary>
    /// Nanosecond supplement for match_time
    /// </summary>
    [JsonPropertyName("match_time_nano")]
    public long? MatchTimeNano { get; init; }
    /// <summary>
    /// Deprecated timestamp field
    /// </summary>
    [JsonPropertyName("last_update")]
    public required string LastUpdate { get; init; }
    /// <summary>
    /// Outcome label
    /// </summary>
    [JsonPropertyName("outcome")]
    public required string Outcome { get; init; }
    /// <summary>
    /// Bridge bookkeeping field
    /// </summary>
    [JsonPropertyName("bucket_index")]
    public required int BucketIndex { get; init; }
    /// <summary>
    /// API key of the authenticated user
    /// </summary>
    [JsonPropertyName("owner")]
    public required string Owner { get; init; }
    /// <summary>
    /// Address of the maker in the fill
    /// </summary>
    [JsonPropertyName("maker_address")]
    public required string MakerAddress { get; init; }
    /// <summary>
    /// Transaction hash confirming execution
    /// </summary>
    [JsonPropertyName("transaction_hash")]
    public string? TransactionHash { get; init; }
    /// <summary>
    /// Matched fill error message
    /// </summary>
    [JsonPropertyName("err_msg")]
    public string? ErrMsg { get; init; }
    /// <summary>
    /// Maker-side fill breakdown
    /// </summary>
    [JsonPropertyName("maker_orders")]
    public List<PolyMakerOrder>? MakerOrders { get; init; }
    /// <summary>
    /// Role of the authenticated user in the match
    /// </summary>
    [JsonPropertyName("trader_side"), JsonConverter(typeof(JsonStringEnumConverter<PolyTraderSide>))]
    public required PolyTraderSide TraderSide { get; init; }
}
