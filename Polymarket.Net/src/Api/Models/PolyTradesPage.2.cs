using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// A page of trades with pagination metadata
/// </summary>
public sealed record PolyTradesPage
{
    /// <summary>
    /// The limit used for this page
    /// </summary>
    [JsonPropertyName("limit")]
    public required int Limit { get; init; }

    /// <summary>
    /// Cursor for the next page
    /// </summary>
    [JsonPropertyName("next_cursor")]
    public required string NextCursor { get; init; }

    /// <summary>
    /// Number of results in this page
    /// </summary>
    [JsonPropertyName("count")]
    public required int Count { get; init; }

    /// <summary>
    /// The trades
    /// </summary>
    [JsonPropertyName("data")]
    public required List<PolyUserTrade> Data { get; init; }
}
