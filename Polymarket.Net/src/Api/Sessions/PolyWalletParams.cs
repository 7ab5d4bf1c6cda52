/*
 * Carries a deposit wallet, a deadline kept as a string, and the list of PolyWalletCall entries
 * sent with it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolyWalletParams
{
    [JsonPropertyName("depositWallet")]
    public required string DepositWallet { get; init; }

    [JsonPropertyName("deadline")]
    public required string Deadline { get; init; }

    [JsonPropertyName("calls")]
    public required List<PolyWalletCall> Calls { get; init; }
}
