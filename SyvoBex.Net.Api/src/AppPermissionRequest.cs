/*
 * Request body carrying a single Permission value under the permission JSON key.
 */
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class AppPermissionRequest
    {
        [JsonPropertyName("permission")]
        public Permission Permission { get; set; }
    }
}
