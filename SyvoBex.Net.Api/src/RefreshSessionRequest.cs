/*
 * Serializes a single refresh token string under the JSON key "refreshToken".
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class RefreshSessionRequest
{
    [JsonPropertyName("refreshToken")]
    public string? RefreshToken { get; set; }
}
