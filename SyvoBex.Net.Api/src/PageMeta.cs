using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A response page metadata (pagination) object
/// </summary>
public class PageMeta
{
    /// <summary>
    /// The current index of the page (starts at 0)
    /// </summary>
    [JsonPropertyName("_pageNumber")]
    public int? PageNumber { get; set; }

    /// <summary>
    /// The current size of the page (the maximum number of elements requested)
    /// </summary>
    [JsonPropertyName("_pageSize")]
    public int? PageSize { get; set; }

    /// <summary>
    /// The total number of elements that match the query
    /// </summary>
    [JsonPropertyName("_totalElements")]
    public long? TotalElements { get; set; }

    /// <summary>
    /// The total number of pages that match the query
    /// </summary>
    [JsonPropertyName("_totalPages")]
    public int? TotalPages { get; set; }
}
