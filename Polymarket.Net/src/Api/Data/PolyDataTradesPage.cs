using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Data;

/// <summary>
/// Trades page
/// </summary>
public sealed record PolyDataTradesPage
{
    /// <summary>
    /// Data entries
    /// </summary>
    [JsonPropertyName("data")]
    public required List<PolyDataTrade> Data { get; init; }
    /// <summary>
    /// Pagination metadata
    /// </summary>
    [JsonPropertyName("pagination")]
    public required PolyDataPagination Pagination { get; init; }
}
