/*
 * Describes one session signer as it is returned in snake_case JSON: its address, its expiry and
 * its scopes.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolySessionSigner
{
    [JsonPropertyName("address")]
    public string? Address { get; init; }
    /// <summary>
    /// This is read as a JSON number, and a missing value leaves it at 0.
    /// </summary>
    [JsonPropertyName("valid_until")]
    public long ValidUntil { get; init; }
    [JsonPropertyName("scopes")]
    public List<string>? Scopes { get; init; }
}
