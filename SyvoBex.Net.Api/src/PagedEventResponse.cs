using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An paged event response object
/// </summary>
public class PagedEventResponse
{
    /// <summary>
    /// Page metadata; use it to request the next page of events.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// A list of events
    /// </summary>
    [JsonPropertyName("events")]
    public List<Event>? Events { get; set; }

    /// <summary>
    /// A list of event groups
    /// </summary>
    [JsonPropertyName("eventGroups")]
    public List<EventGroupSummaryWithDates>? EventGroups { get; set; }

    /// <summary>
    /// A list of event group subcategories
    /// </summary>
    [JsonPropertyName("subcategories")]
    public List<SubcategorySummaryWithDates>? Subcategories { get; set; }

    /// <summary>
    /// A list of the parent event group categories
    /// </summary>
    [JsonPropertyName("categories")]
    public List<CategorySummaryWithDates>? Categories { get; set; }

    /// <summary>
    /// A list of participant entities
    /// </summary>
    [JsonPropertyName("participants")]
    public List<EventParticipant>? Participants { get; set; }

    /// <summary>
    /// Event group external references
    /// </summary>
    [JsonPropertyName("externalReferences")]
    public List<ExternalReference>? ExternalReferences { get; set; }
}
