/*
 * Maps "_meta" and a "sessions" list; either stays null when missing.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class SessionResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("sessions")]
    public List<Session>? Sessions { get; set; }
}
