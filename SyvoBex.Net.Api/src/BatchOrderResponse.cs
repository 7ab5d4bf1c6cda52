/*
 * Batch order response that returns orders together with the related markets, events, trades,
 * event groups, subcategories and categories as flat sibling lists next to _meta.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class BatchOrderResponse
    {
        [JsonPropertyName("_meta")]
        public Meta Meta { get; set; }
        
        /// <summary>
        /// Typed as object, so System.Text.Json yields each order as a JsonElement that callers
        /// must inspect or deserialize themselves.
        /// </summary>
        [JsonPropertyName("orders")]
        public List<object> Orders { get; set; }

        [JsonPropertyName("markets")]
        public List<MarketSummary> Markets { get; set; }

        [JsonPropertyName("events")]
        public List<EventSummary> Events { get; set; }

        [JsonPropertyName("trades")]
        public List<TradeSummary> Trades { get; set; }

        [JsonPropertyName("eventGroups")]
        public List<EventGroupSummary> EventGroups { get; set; }

        [JsonPropertyName("subcategories")]
        public List<SubcategorySummary> Subcategories { get; set; }

        [JsonPropertyName("categories")]
        public List<CategorySummary> Categories { get; set; }
    }
}
