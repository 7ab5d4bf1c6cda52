using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Data;

/// <summary>
/// Paginated response from GET /positions.
/// </summary>
public sealed record PolyDataPositionsPage
{
    /// <summary>Positions on this page.</summary>
    [JsonPropertyName("data")]
    public required List<PolyDataPosition> Data { get; init; }

    /// <summary>Page metadata.</summary>
    [JsonPropertyName("pagination")]
    public required PolyDataPagination Pagination { get; init; }
}
