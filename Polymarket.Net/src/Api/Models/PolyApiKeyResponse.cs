using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>Create or derive API key response from the CLOB.</summary>
public sealed record PolyApiKeyResponse
{
    /// <summary>Public API key id (not a secret).</summary>
    [JsonPropertyName("apiKey")]
    public required string ApiKey { get; init; }

    /// <summary>Base64 secret used for L2 HMAC (keep encrypted at rest).</summary>
    [JsonPropertyName("secret")]
    public required string Secret { get; init; }

    /// <summary>
    /// Required like ApiKey and Secret, so deserialization throws JsonException when any of the
    /// three is absent.
    /// </summary>
    [JsonPropertyName("passphrase")]
    public required string Passphrase { get; init; }
}
