using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A paged clipped market position response object
/// </summary>
public class PagedMarketPositionResponse
{
    /// <summary>
    /// Page metadata for the positions.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// A list of market position objects
    /// </summary>
    [JsonPropertyName("positions")]
    public List<MarketPosition>? Positions { get; set; }

    /// <summary>
    /// A list of market summary objects
    /// </summary>
    [JsonPropertyName("markets")]
    public List<MarketSummary>? Markets { get; set; }
}
