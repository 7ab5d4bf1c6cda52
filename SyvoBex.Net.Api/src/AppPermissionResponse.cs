/*
 * Response body that pairs a _meta block with the appPermissions list, each entry read as an
 * AppPermission.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class AppPermissionResponse
    {
        [JsonPropertyName("_meta")]
        public Meta Meta { get; set; }

        [JsonPropertyName("appPermissions")]
        public List<AppPermission> AppPermissions { get; set; }
    }
}
