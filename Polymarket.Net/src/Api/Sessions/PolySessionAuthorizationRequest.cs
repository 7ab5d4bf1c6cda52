/*
 * Carries the body for authorizing a session signer on a wallet, written with camelCase names.
 * Every field is required, so an object initializer must set all seven.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolySessionAuthorizationRequest
{
    [JsonPropertyName("walletAddress")]
    public required string WalletAddress { get; init; }
    [JsonPropertyName("sessionSignerAddress")]
    public required string SessionSignerAddress { get; init; }
    [JsonPropertyName("scopes")]
    public required List<string> Scopes { get; init; }
    /// <summary>
    /// ValidUntil and Deadline are strings here, while the signer record reads its expiry as a
    /// number, so callers format these values themselves.
    /// </summary>
    [JsonPropertyName("validUntil")]
    public required string ValidUntil { get; init; }
    [JsonPropertyName("nonce")]
    public required string Nonce { get; init; }
    [JsonPropertyName("deadline")]
    public required string Deadline { get; init; }
    [JsonPropertyName("signature")]
    public required string Signature { get; init; }
}
