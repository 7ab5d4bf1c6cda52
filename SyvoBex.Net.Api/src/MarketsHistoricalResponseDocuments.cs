using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A container for multiple market documents
/// </summary>
public class MarketsHistoricalResponseDocuments
{
    /// <summary>
    /// A list of markets
    /// </summary>
    [JsonPropertyName("markets")]
    public List<MarketSettled>? Markets { get; set; }

    /// <summary>
    /// A list of events
    /// </summary>
    [JsonPropertyName("events")]
    public List<EventSummary>? Events { get; set; }

    /// <summary>
    /// A list of event groups
    /// </summary>
    [JsonPropertyName("eventGroups")]
    public List<EventGroupSummary>? EventGroups { get; set; }

    /// <summary>
    /// A list of event group subcategories
    /// </summary>
    [JsonPropertyName("subcategories")]
    public List<SubcategorySummary>? Subcategories { get; set; }

    /// <summary>
    /// A list of the parent event group categories
    /// </summary>
    [JsonPropertyName("categories")]
    public List<CategorySummary>? Categories { get; set; }
}
