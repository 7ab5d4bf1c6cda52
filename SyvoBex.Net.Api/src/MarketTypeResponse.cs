using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A market type response object
/// </summary>
public class MarketTypeResponse
{
    /// <summary>
    /// Response metadata, such as the element count and page information.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// Market types returned by the request; null when the response omits the list.
    /// </summary>
    [JsonPropertyName("marketTypes")]
    public List<MarketType>? MarketTypes { get; set; }
}
