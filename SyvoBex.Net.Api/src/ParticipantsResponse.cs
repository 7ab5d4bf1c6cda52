/*
 * Maps "_meta", participants and their external references; any JSON property that is missing
 * leaves its member null.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class ParticipantsResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("participants")]
    public List<Participant>? Participants { get; set; }
    [JsonPropertyName("externalReferences")]
    public List<ExternalReference>? ExternalReferences { get; set; }
}
