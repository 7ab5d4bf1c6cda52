/*
 * Plain data holders that System.Text.Json fills from market-channel event JSON. Each property
 * maps to a snake_case key through JsonPropertyName. Every property is nullable, so a key absent
 * from the payload leaves that property null.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

/// <summary>A market resolved on the public CLOB market channel.</summary>
public class PolyMarketResolvedMessage
{
    [JsonPropertyName("event_type")]
    public string? EventType { get; set; }

    [JsonPropertyName("market")]
    public string? Market { get; set; }

    [JsonPropertyName("winning_asset_id")]
    public string? WinningAssetId { get; set; }

    [JsonPropertyName("winning_outcome")]
    public string? WinningOutcome { get; set; }

    /// <summary>
    /// Raw numeric timestamp taken as given from the payload, with no unit conversion here.
    /// </summary>
    [JsonPropertyName("timestamp")]
    public long? Timestamp { get; set; }
}

/// <summary>Exchange-published tick-size adjustment for an outcome token.</summary>
public class PolyTickSizeChangeMessage
{
    [JsonPropertyName("event_type")]
    public string? EventType { get; set; }

    [JsonPropertyName("asset_id")]
    public string? AssetId { get; set; }

    [JsonPropertyName("market")]
    public string? Market { get; set; }

    /// <summary>
    /// Tick sizes parse into decimal, so fractional sizes keep their exact decimal digits.
    /// </summary>
    [JsonPropertyName("old_tick_size")]
    public decimal? OldTickSize { get; set; }

    [JsonPropertyName("new_tick_size")]
    public decimal? NewTickSize { get; set; }

    [JsonPropertyName("timestamp")]
    public long? Timestamp { get; set; }
}
