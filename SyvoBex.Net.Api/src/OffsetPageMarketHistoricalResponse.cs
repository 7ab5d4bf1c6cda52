using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A paged market historical response object
/// </summary>
public class OffsetPageMarketHistoricalResponse
{
    /// <summary>
    /// Cursor-based metadata; pass the next offset back to fetch the following page.
    /// </summary>
    [JsonPropertyName("_meta")]
    public OffsetPageMetaInstantLong? Meta { get; set; }

    /// <summary>
    /// Settled markets and the related event hierarchy documents they refer to.
    /// </summary>
    [JsonPropertyName("documents")]
    public MarketsHistoricalResponseDocuments? Documents { get; set; }
}
