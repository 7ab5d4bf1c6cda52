/*
 * Response body returning apps and commissionRates as two separate sibling lists next to a _meta
 * block, read by System.Text.Json.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class AppResponse
    {
        [JsonPropertyName("_meta")]
        public Meta Meta { get; set; }

        [JsonPropertyName("apps")]
        public List<App> Apps { get; set; }

        [JsonPropertyName("commissionRates")]
        public List<CommissionRate> CommissionRates { get; set; }
    }
}
