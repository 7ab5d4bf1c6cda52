using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

// Carried over from ApiTypes.cs, which is left out of the build as a divergent copy.
public sealed class ParticipantSummary
{
    /// <summary>
    /// Lowercase names only change the written form; reading would match either case anyway.
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("code")]
    public string? Code { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("type")]
    public global::SyvoBex.Net.Api.Type? Type { get; set; }
    [JsonPropertyName("active")]
    public bool? Active { get; set; }
}
