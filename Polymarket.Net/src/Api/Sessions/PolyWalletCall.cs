/*
 * Describes one call for a wallet to make: a target, a value and call data. All three are required
 * and all are kept as strings.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolyWalletCall
{
    [JsonPropertyName("target")]
    public required string Target { get; init; }
    [JsonPropertyName("value")]
    public required string Value { get; init; }
    [JsonPropertyName("data")]
    public required string Data { get; init; }
}
