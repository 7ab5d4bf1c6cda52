using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Tick size change message
/// </summary>
public sealed record PolyTickSizeChangeMessage
{
    /// <summary>
    /// Event type
    /// </summary>
    [JsonPropertyName("event_type")]
    public required string EventType { get; init; }

    /// <summary>
    /// Asset id
    /// </summary>
    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    /// <summary>
    /// Market condition id
    /// </summary>
    [JsonPropertyName("market")]
    public required string Market { get; init; }

    /// <summary>
    /// Old tick size
    /// </summary>
    [JsonPropertyName("old_tick_size")]
    public required decimal OldTickSize { get; init; }

    /// <summary>
    /// New tick size
    /// </summary>
    [JsonPropertyName("new_tick_size")]
    public required decimal NewTickSize { get; init; }

    /// <summary>
    /// Timestamp
    /// </summary>
    [JsonPropertyName("timestamp")]
    public required long Timestamp { get; init; }
}
