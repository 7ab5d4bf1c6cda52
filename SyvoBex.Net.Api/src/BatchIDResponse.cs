/*
 * Response body pairing a _meta block with a list of ids.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class BatchIDResponse
    {
        [JsonPropertyName("_meta")]
        public Meta Meta { get; set; }

        /// <summary>
        /// Typed as object, so System.Text.Json gives each id as a JsonElement rather than a string
        /// or number.
        /// </summary>
        [JsonPropertyName("ids")]
        public List<object> Ids { get; set; }
    }
}
