using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A offset paged order response object
/// </summary>
public class OffsetPageOrderResponse
{
    /// <summary>
    /// Cursor metadata for paging through orders.
    /// </summary>
    [JsonPropertyName("_meta")]
    public OffsetPageMetaInstantLong? Meta { get; set; }

    /// <summary>
    /// Orders and the documents they reference by ID.
    /// </summary>
    [JsonPropertyName("documents")]
    public OrdersResponseDocuments? Documents { get; set; }
}
