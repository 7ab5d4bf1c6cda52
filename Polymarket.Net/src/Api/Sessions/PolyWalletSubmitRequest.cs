/*
 * Builds a submit body from a type, sender, recipient, nonce, signature, metadata and nested
 * deposit wallet parameters. All seven members are required, so an object initializer must set
 * each one, and deserializing a payload missing any of them fails.
 */
using System;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolyWalletSubmitRequest
{
    [JsonPropertyName("type")]
    public required string Type { get; init; }

    [JsonPropertyName("from")]
    public required string From { get; init; }

    [JsonPropertyName("to")]
    public required string To { get; init; }

    [JsonPropertyName("nonce")]
    public required string Nonce { get; init; }

    [JsonPropertyName("signature")]
    public required string Signature { get; init; }

    [JsonPropertyName("metadata")]
    public required string Metadata { get; init; }

    [JsonPropertyName("depositWalletParams")]
    public required PolyWalletParams DepositWalletParams { get; init; }
}
