/*
 * Carries one nullable participant id under the JSON key "participantId".
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class UpdateMarketOutcomeRequest
{
    [JsonPropertyName("participantId")]
    public string? ParticipantId { get; set; }
}
