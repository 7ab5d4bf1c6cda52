/*
 * Response body that pairs a _meta block with the list of app statuses read from the statuses key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class AppStatusResponse
    {
        [JsonPropertyName("_meta")]
        public Meta Meta { get; set; }

        [JsonPropertyName("statuses")]
        public List<AppStatus> Statuses { get; set; }
    }
}
