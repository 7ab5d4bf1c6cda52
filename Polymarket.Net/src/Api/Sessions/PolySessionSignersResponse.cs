/*
 * Pairs a wallet address with the session signers returned for it; each stays null when absent
 * from the JSON.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolySessionSignersResponse
{
    [JsonPropertyName("wallet")]
    public string? Wallet { get; init; }
    [JsonPropertyName("signers")]
    public List<PolySessionSigner>? Signers { get; init; }
}
