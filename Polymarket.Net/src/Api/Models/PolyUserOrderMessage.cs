/*
 * User-channel order messages deserialize into this record with System.Text.Json. Id, Market,
 * AssetId and Side are required, so a message lacking any of them fails to read. Side, Type and
 * Status go through string enum converters, so a name the enum does not hold also fails
 * deserialization.
 */
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// An own order's placement, update or cancellation on the user channel (<c>event_type</c> "order").
/// Sizes are in shares, the price is the probability; CreatedAt is in Unix seconds.
/// </summary>
public sealed record PolyUserOrderMessage
{
    [JsonPropertyName("event_type")]
    public string? EventType { get; init; }

    [JsonPropertyName("id")]
    public required string Id { get; init; }

    [JsonPropertyName("owner")]
    public string? Owner { get; init; }

    [JsonPropertyName("market")]
    public required string Market { get; init; }

    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    [JsonPropertyName("side"), JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }

    /// <summary>
    /// Not nullable, so an absent key reads as 0. Unmatched size is OriginalSize minus SizeMatched:
    /// 100 shares with 40 matched leaves 60.
    /// </summary>
    [JsonPropertyName("original_size")]
    public decimal OriginalSize { get; init; }

    [JsonPropertyName("size_matched")]
    public decimal SizeMatched { get; init; }

    [JsonPropertyName("price")]
    public decimal Price { get; init; }

    [JsonPropertyName("outcome")]
    public string? Outcome { get; init; }

    [JsonPropertyName("type"), JsonConverter(typeof(JsonStringEnumConverter<PolyOrderEventType>))]
    public PolyOrderEventType? Type { get; init; }

    [JsonPropertyName("status"), JsonConverter(typeof(JsonStringEnumConverter<PolyOrderStatus>))]
    public PolyOrderStatus? Status { get; init; }

    /// <summary>
    /// Reads as 0 when absent, while Timestamp stays null.
    /// </summary>
    [JsonPropertyName("created_at")]
    public long CreatedAt { get; init; }

    [JsonPropertyName("associate_trades")]
    public List<string>? AssociateTrades { get; init; }

    [JsonPropertyName("timestamp")]
    public long? Timestamp { get; init; }
}
