using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An event participants modification request
/// </summary>
public class ModifyParticipantsRequest
{
    /// <summary>
    /// A list of codes for participants to add/remove to event
    /// </summary>
    [JsonPropertyName("participantCodes")]
    public List<string>? ParticipantCodes { get; set; }
}
