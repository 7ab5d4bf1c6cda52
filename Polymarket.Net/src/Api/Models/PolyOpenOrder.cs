/*
 * Immutable record describing one open order as read from JSON. Status, Side and OrderType go
 * through string-enum converters, so those fields are written as member names rather than numbers.
 * Sizes and price use decimal, so fractional amounts are kept exactly. All members except
 * AssociateTrades are required, and deserialization throws if any of them is missing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

public sealed record PolyOpenOrder
{
    [JsonPropertyName("id")]
    public required string Id { get; init; }
    /// <summary>
    /// A status string with no matching PolyOpenOrderStatus member makes deserialization fail, so a
    /// new status value needs a new enum member.
    /// </summary>
    [JsonPropertyName("status"), JsonConverter(typeof(JsonStringEnumConverter<PolyOpenOrderStatus>))]
    public required PolyOpenOrderStatus Status { get; init; }
    [JsonPropertyName("owner")]
    public required string Owner { get; init; }
    [JsonPropertyName("maker_address")]
    public required string MakerAddress { get; init; }
    [JsonPropertyName("market")]
    public required string Market { get; init; }
    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }
    [JsonPropertyName("side"), JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }
    [JsonPropertyName("original_size")]
    public required decimal OriginalSize { get; init; }
    /// <summary>
    /// SizeMatched and OriginalSize share a unit, so subtracting them gives the part still open;
    /// for example, 10 and 4 leave 6.
    /// </summary>
    [JsonPropertyName("size_matched")]
    public required decimal SizeMatched { get; init; }
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }
    [JsonPropertyName("outcome")]
    public required string Outcome { get; init; }
    /// <summary>
    /// Expiration is kept as the raw string, unlike the numeric CreatedAt, so no parsing or unit
    /// conversion happens here.
    /// </summary>
    [JsonPropertyName("expiration")]
    public required string Expiration { get; init; }
    [JsonPropertyName("order_type"), JsonConverter(typeof(JsonStringEnumConverter<PolyOrderType>))]
    public required PolyOrderType OrderType { get; init; }
    /// <summary>
    /// Optional: if the key is absent, the list stays null, so callers must check before iterating.
    /// </summary>
    [JsonPropertyName("associate_trades")]
    public List<string>? AssociateTrades { get; init; }
    [JsonPropertyName("created_at")]
    public required long CreatedAt { get; init; }
}
