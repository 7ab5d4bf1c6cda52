using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A container for multiple settled order documents
/// </summary>
public class OrdersSettledResponseDocuments
{
    /// <summary>
    /// Settled orders; the lists below hold the documents these orders reference by ID.
    /// </summary>
    [JsonPropertyName("orders")]
    public List<OrderSettled>? Orders { get; set; }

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
    /// A list of trade summary objects
    /// </summary>
    [JsonPropertyName("trades")]
    public List<TradeSummary>? Trades { get; set; }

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
