using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Data;

/// <summary>
/// Paging block of the Data API's cursor endpoints. NextCursor is null on the last page.
/// </summary>
public sealed record PolyDataPagination
{
    [JsonPropertyName("limit")]
    public int Limit { get; init; }

    [JsonPropertyName("offset")]
    public int Offset { get; init; }

    [JsonPropertyName("has_more")]
    public bool HasMore { get; init; }

    [JsonPropertyName("next_cursor")]
    public string? NextCursor { get; init; }
}
