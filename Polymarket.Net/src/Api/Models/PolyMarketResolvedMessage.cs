/*
 * Immutable record for a market-resolution message read from JSON, mapping each snake_case key to
 * a property. Every member except Tags is marked required, so System.Text.Json throws during
 * deserialization when one of those keys is missing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

public sealed record PolyMarketResolvedMessage
{
    [JsonPropertyName("event_type")]
    public required string EventType { get; init; }
    [JsonPropertyName("id")]
    public required string Id { get; init; }
    [JsonPropertyName("market")]
    public required string Market { get; init; }
    [JsonPropertyName("assets_ids")]
    public required List<string> AssetsIds { get; init; }
    [JsonPropertyName("winning_asset_id")]
    public required string WinningAssetId { get; init; }
    [JsonPropertyName("winning_outcome")]
    public required string WinningOutcome { get; init; }
    [JsonPropertyName("timestamp")]
    public required long Timestamp { get; init; }
    /// <summary>
    /// Tags is the only optional member: if the key is absent, it stays null rather than becoming
    /// an empty list.
    /// </summary>
    [JsonPropertyName("tags")]
    public List<string>? Tags { get; init; }
}
