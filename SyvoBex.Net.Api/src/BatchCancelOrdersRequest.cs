/*
 * Request body for a batch cancel that carries wallet, event, market and order identifiers as four
 * independent JSON string arrays, one per key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class BatchCancelOrdersRequest
    {
        [JsonPropertyName("walletIds")]
        public List<string> WalletIds { get; set; }

        [JsonPropertyName("eventIds")]
        public List<string> EventIds { get; set; }

        [JsonPropertyName("marketIds")]
        public List<string> MarketIds { get; set; }

        [JsonPropertyName("orderIds")]
        public List<string> OrderIds { get; set; }
    }
}
