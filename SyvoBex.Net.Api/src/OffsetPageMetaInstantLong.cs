using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A long offset variant of the API response metadata object
/// </summary>
public class OffsetPageMetaInstantLong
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
    /// The cursor this page was fetched with.
    /// </summary>
    [JsonPropertyName("_offset")]
    public OffsetRequestInstantLong? Offset { get; set; }

    /// <summary>
    /// Cursor for the next page; send it as the offset of the following request to continue from
    /// here.
    /// </summary>
    [JsonPropertyName("_next_offset")]
    public OffsetRequestInstantLong? NextOffset { get; set; }
}
