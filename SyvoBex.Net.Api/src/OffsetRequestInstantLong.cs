using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An instant-long offset request model
/// </summary>
/// <remarks>This specifies the record isn't duplicated with the undocumented behavior of the live API, which doesn't support offsets beyond 10,000</remarks>
public class OffsetRequestInstantLong
{
    /// <summary>
    /// An offset (cursor) in "instant" format, for example "2025-03-31T06:34:41.123+00:00"
    /// </summary>
    [JsonPropertyName("offset")]
    public DateTimeOffset? Offset { get; set; }

    /// <summary>
    /// A secondary cursor (a long) that may disambiguate duplicate offsets
    /// </summary>
    [JsonPropertyName("secondaryOffset")]
    public long? SecondaryOffset { get; set; }

    /// <summary>
    /// Maximum number of records to return in one page.
    /// </summary>
    [JsonPropertyName("limit")]
    public int? Limit { get; set; }

    /// <summary>
    /// Sort direction of the cursor; the next offset is only valid with the same sort order.
    /// </summary>
    [JsonPropertyName("sort")]
    public Sort? Sort { get; set; }
}
