using Polymarket.Net.Api.Enums;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Last trade update message
/// </summary>
public sealed record PolyLastTradeMessage
{
    /// <summary>
    /// Event type
    /// </summary>
    [JsonPropertyName("event_type")]
    public required string EventType { get; init; }

    /// <summary>
    /// Token id
    /// </summary>
    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    /// <summary>
    /// Market id
    /// </summary>
    [JsonPropertyName("market")]
    public required string Market { get; init; }

    /// <summary>
    /// Executed price
    /// </summary>
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }

    /// <summary>
    /// Size
    /// </summary>
    [JsonPropertyName("size")]
    public required decimal Size { get; init; }

    /// <summary>
    /// Trading fee in basis points
    /// </summary>
    [JsonPropertyName("fee_rate_bps")]
    public string? FeeRateBps { get; init; }

    /// <summary>
    /// Trading side
    /// </summary>
    [JsonPropertyName("side")]
    [JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }

    /// <summary>
    /// Timestamp
    /// </summary>
    [JsonPropertyName("timestamp")]
    public required long Timestamp { get; init; }

    /// <summary>
    /// On-chain transaction hash confirming the trade
    /// </summary>
    [JsonPropertyName("transaction_hash")]
    public string? TransactionHash { get; init; }
}
