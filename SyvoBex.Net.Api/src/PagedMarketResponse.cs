using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An paged market response object
/// </summary>
public class PagedMarketResponse
{
    /// <summary>
    /// Page metadata; the supporting lists below are filled only when requested.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// A list of market objects
    /// </summary>
    [JsonPropertyName("markets")]
    public List<Market>? Markets { get; set; }

    /// <summary>
    /// A list of market type objects to supply extra information on request
    /// </summary>
    [JsonPropertyName("marketTypes")]
    public List<MarketTypeSummary>? MarketTypes { get; set; }

    /// <summary>
    /// A list of market outcome objects to supply extra information on request
    /// </summary>
    [JsonPropertyName("marketOutcomes")]
    public List<MarketOutcomeSummary>? MarketOutcomes { get; set; }

    /// <summary>
    /// A list of event objects to supply extra information on request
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

    /// <summary>
    /// A list of event group external references
    /// </summary>
    [JsonPropertyName("externalReferences")]
    public List<ExternalReference>? ExternalReferences { get; set; }

    /// <summary>
    /// A list of participant entities
    /// </summary>
    [JsonPropertyName("participants")]
    public List<ParticipantSummary>? Participants { get; set; }
}
