/*
 * Wraps a list of participant entries under the participants key so they serialize as one request
 * body.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class AddParticipantsRequest
    {
        [JsonPropertyName("participants")]
        public List<AddParticipantRequest> Participants { get; set; }
    }
}
