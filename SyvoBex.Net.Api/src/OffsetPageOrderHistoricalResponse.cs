using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A offset paged order historical response object
/// </summary>
public class OffsetPageOrderHistoricalResponse
{
    /// <summary>
    /// Cursor metadata; continue paging by sending the next offset back.
    /// </summary>
    [JsonPropertyName("_meta")]
    public OffsetPageMetaInstantLong? Meta { get; set; }

    /// <summary>
    /// Settled orders together with the market and event documents they reference.
    /// </summary>
    [JsonPropertyName("documents")]
    public OrdersSettledResponseDocuments? Documents { get; set; }
}
