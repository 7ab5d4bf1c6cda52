/*
 * Immutable model of a book snapshot. Every property is required, so System.Text.Json throws when
 * any key is missing from the payload.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>Full order book snapshot from the CLOB <c>book</c> event.</summary>
public sealed record PolyBookMessage
{
    [JsonPropertyName("event_type")]
    public required string EventType { get; init; }

    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    [JsonPropertyName("market")]
    public required string Market { get; init; }

    /// <summary>
    /// Bids and Asks hold ClobLevel entries in the order the payload sends them.
    /// </summary>
    [JsonPropertyName("bids")]
    public required List<ClobLevel> Bids { get; init; }

    [JsonPropertyName("asks")]
    public required List<ClobLevel> Asks { get; init; }

    /// <summary>
    /// Timestamp must be a JSON number, so a quoted value fails under default number handling.
    /// </summary>
    [JsonPropertyName("timestamp")]
    public required long Timestamp { get; init; }

    [JsonPropertyName("hash")]
    public required string Hash { get; init; }
}
