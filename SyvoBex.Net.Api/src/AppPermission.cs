/*
 * Maps one JSON permission record that links an app identifier to a permission string, with
 * optional creation and modification timestamps.
 */
using System;
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api
{
    public class AppPermission
    {
        [JsonPropertyName("appId")]
        public string AppId { get; set; }

        [JsonPropertyName("permission")]
        public string Permission { get; set; }

        /// <summary>
        /// Nullable, so a payload without this timestamp leaves it null instead of a default date.
        /// </summary>
        [JsonPropertyName("createdAt")]
        public DateTimeOffset? CreatedAt { get; set; }

        [JsonPropertyName("modifiedAt")]
        public DateTimeOffset? ModifiedAt { get; set; }
    }
}
