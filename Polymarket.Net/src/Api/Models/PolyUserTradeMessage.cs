using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// An own trade on the user channel (<c>event_type</c> "trade"), sent once per trade status.
/// As taker the trade is ours whole; as maker only the maker legs carrying our API key are.
/// </summary>
public sealed record PolyUserTradeMessage
{
    [JsonPropertyName("event_type")]
    public string? EventType { get; init; }

    [JsonPropertyName("id")]
    public required string Id { get; init; }

    [JsonPropertyName("taker_order_id")]
    public string? TakerOrderId { get; init; }

    [JsonPropertyName("market")]
    public required string Market { get; init; }

    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    [JsonPropertyName("side"), JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }

    [JsonPropertyName("size")]
    public decimal Size { get; init; }

    [JsonPropertyName("price")]
    public decimal Price { get; init; }

    [JsonPropertyName("fee_rate_bps")]
    public string? FeeRateBps { get; init; }

    [JsonPropertyName("status"), JsonConverter(typeof(JsonStringEnumConverter<PolyTradeStatus>))]
    public PolyTradeStatus? Status { get; init; }

    [JsonPropertyName("match_time")]
    public long? MatchTime { get; init; }

    [JsonPropertyName("outcome")]
    public string? Outcome { get; init; }

    [JsonPropertyName("owner")]
    public string? Owner { get; init; }

    [JsonPropertyName("trader_side"), JsonConverter(typeof(JsonStringEnumConverter<PolyTraderSide>))]
    public PolyTraderSide? TraderSide { get; init; }

    [JsonPropertyName("maker_orders")]
    public List<PolyMakerOrder>? MakerOrders { get; init; }

    [JsonPropertyName("transaction_hash")]
    public string? TransactionHash { get; init; }

    [JsonPropertyName("timestamp")]
    public long? Timestamp { get; init; }
}
