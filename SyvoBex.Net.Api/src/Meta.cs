using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A response metadata object
/// </summary>
public class Meta
{
    /// <summary>
    /// The primary document field may be omitted. This should be used when building nesting data objects
    /// </summary>
    [JsonPropertyName("_primary_document")]
    public PrimaryDocument? PrimaryDocument { get; set; }

    /// <summary>
    /// The number of elements in the request response
    /// </summary>
    [JsonPropertyName("_count")]
    public int? Count { get; set; }

    /// <summary>
    /// Page information, present only on page-numbered responses; offset-paged responses use a
    /// separate metadata type.
    /// </summary>
    [JsonPropertyName("_page")]
    public PageMeta? Page { get; set; }
}
