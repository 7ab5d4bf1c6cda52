/*
 * Has the same summary lists as TradeResponse, but its trades are TradeSettled and it has no
 * "_meta" entry. Each list is nullable and stays null when its property is missing from the JSON.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class TradesHistoricalResponseDocuments
{
    [JsonPropertyName("trades")]
    public List<TradeSettled>? Trades { get; set; }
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
