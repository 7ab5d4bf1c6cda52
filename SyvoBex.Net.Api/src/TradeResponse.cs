/*
 * Maps "_meta", trades and flat lists of order, market, event, event-group, subcategory and
 * category summaries; each missing part stays null. TradesHistoricalResponseDocuments has the same
 * lists but holds settled trades and has no "_meta".
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class TradeResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("trades")]
    public List<Trade>? Trades { get; set; }
    [JsonPropertyName("orders")]
    public List<OrderSummary>? Orders { get; set; }
    [JsonPropertyName("markets")]
    public List<MarketSummary>? Markets { get; set; }
    [JsonPropertyName("events")]
    public List<EventSummary>? Events { get; set; }
    [JsonPropertyName("eventGroups")]
    public List<EventGroupSummary>? EventGroups { get; set; }
    [JsonPropertyName("subcategories")]
    public List<SubcategorySummary>? Subcategories { get; set; }
    [JsonPropertyName("categories")]
    public List<CategorySummary>? Categories { get; set; }
}
