using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A market update response object
/// </summary>
public class MarketUpdateResponse
{
    /// <summary>
    /// Metadata for the update call; the markets below follow request order, so match them by
    /// position, not by id.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// The updated markets. The id property is ignored and objects are ordered according to user request
    /// </summary>
    [JsonPropertyName("markets")]
    public List<Market>? Markets { get; set; }
}
