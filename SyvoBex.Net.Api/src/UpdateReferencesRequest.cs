/*
 * Wraps a nullable list of reference updates under the JSON key "references".
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class UpdateReferencesRequest
{
    [JsonPropertyName("references")]
    public List<UpdateReferenceRequest>? References { get; set; }
}
