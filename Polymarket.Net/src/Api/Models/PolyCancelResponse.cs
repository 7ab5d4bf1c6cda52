using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Cancel response
/// </summary>
public sealed record PolyCancelResponse
{
    /// <summary>
    /// Orders that were canceled
    /// </summary>
    [JsonPropertyName("canceled")]
    public required List<string> Canceled { get; init; }

    /// <summary>
    /// Orders that were not canceled with the reason
    /// </summary>
    [JsonPropertyName("not_canceled")]
    public required Dictionary<string, string> NotCanceled { get; init; }
}
