/*
 * Response body that pairs a _meta block with the list of API keys read from the apiKeys JSON key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class APIKeyResponse
    {
        [JsonPropertyName("_meta")]
        public Meta Meta { get; set; }

        [JsonPropertyName("apiKeys")]
        public List<APIKey> ApiKeys { get; set; }
    }
}
