/*
 * Carries one nullable name string under the JSON key "name".
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class UpdateNameRequest
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}
