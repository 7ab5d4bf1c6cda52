using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A session from POST /sessions or /sessions/refresh: the bearer token, the token that renews it,
/// and when each expires.
/// </summary>
public class Session
{
    [JsonPropertyName("accessToken")]
    public string? AccessToken { get; set; }
    [JsonPropertyName("refreshToken")]
    public string? RefreshToken { get; set; }
    [JsonPropertyName("accessExpiresAt")]
    public DateTimeOffset? AccessExpiresAt { get; set; }
    [JsonPropertyName("refreshExpiresAt")]
    public DateTimeOffset? RefreshExpiresAt { get; set; }
}
