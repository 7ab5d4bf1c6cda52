/*
 * Carries the body for revoking a session signer from a wallet. It has the same camelCase shape as
 * the authorization request, without scopes or an expiry, and all five fields are required.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolySessionRevocationRequest
{
    [JsonPropertyName("walletAddress")]
    public required string WalletAddress { get; init; }
    [JsonPropertyName("sessionSignerAddress")]
    public required string SessionSignerAddress { get; init; }
    /// <summary>
    /// Nonce and Deadline are sent as strings, not as JSON numbers.
    /// </summary>
    [JsonPropertyName("nonce")]
    public required string Nonce { get; init; }
    [JsonPropertyName("deadline")]
    public required string Deadline { get; init; }
    [JsonPropertyName("signature")]
    public required string Signature { get; init; }
}
