/*
 * Nullable "enabled" flag, so true, false and unset stay distinct.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class ToggleActionRequest
{
    [JsonPropertyName("enabled")]
    public bool? Enabled { get; set; }
}
