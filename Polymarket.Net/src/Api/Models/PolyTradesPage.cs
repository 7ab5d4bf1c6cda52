namespace Polymarket.Net.Api.Models;

/// <summary>
/// Response from <c>GET /data/trades</c> — recent user trade fills.
/// Server returns the envelope shape (<c>data</c> + <c>next_cursor</c> + <c>limit</c> + <c>count</c>).
/// </summary>
public sealed class PolyTradesPage
{
    /// <summary>
    /// Stays empty when data is absent. Limit and Count also accept numbers sent as quoted text.
    /// </summary>
    public List<PolyUserTrade> Data { get; init; } = [];
    [System.Text.Json.Serialization.JsonPropertyName("next_cursor")]
    public string? NextCursor { get; init; }
    public int Limit { get; init; }
    public int Count { get; init; }
}
