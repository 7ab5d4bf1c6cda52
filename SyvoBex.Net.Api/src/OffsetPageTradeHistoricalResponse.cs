using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A offset paged market historical response object
/// </summary>
public class OffsetPageTradeHistoricalResponse
{
    /// <summary>
    /// Cursor metadata; its next offset continues the trade history.
    /// </summary>
    [JsonPropertyName("_meta")]
    public OffsetPageMetaInstantLong? Meta { get; set; }

    /// <summary>
    /// Historical trades with the documents they reference.
    /// </summary>
    [JsonPropertyName("documents")]
    public TradesHistoricalResponseDocuments? Documents { get; set; }
}
