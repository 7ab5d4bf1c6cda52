using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A paged trade response object
/// </summary>
public class PagedTradeResponse
{
    /// <summary>
    /// Page metadata; the lists that follow supply the documents the trades reference.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// An list of trade objects
    /// </summary>
    [JsonPropertyName("trades")]
    public List<Trade>? Trades { get; set; }

    /// <summary>
    /// A list of order summary objects
    /// </summary>
    [JsonPropertyName("orders")]
    public List<OrderSummary>? Orders { get; set; }

    /// <summary>
    /// A list of market summary objects
    /// </summary>
    [JsonPropertyName("markets")]
    public List<MarketSummary>? Markets { get; set; }

    /// <summary>
    /// A list of event summary objects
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
