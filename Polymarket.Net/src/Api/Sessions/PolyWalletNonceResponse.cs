/*
 * Reads an address and nonce pair; neither is required, so an absent field stays null.
 */
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolyWalletNonceResponse
{
    [JsonPropertyName("address")]
    public string Address { get; init; }

    [JsonPropertyName("nonce")]
    public string Nonce { get; init; }
}
