/*
 * Holds a relayer's report on one transaction, read from snake_case JSON: its id, on-chain hash,
 * processing state and any error message.
 */
using Polymarket.Net.Api.Enums;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolyRelayerTransaction
{
    [JsonPropertyName("transaction_id")]
    public string? TransactionId { get; init; }
    [JsonPropertyName("transaction_hash")]
    public string? TransactionHash { get; init; }
    /// <summary>
    /// State is read from the enum member's name, not a number, and stays null when the field is
    /// absent.
    /// </summary>
    [JsonPropertyName("state")]
    [JsonConverter(typeof(JsonStringEnumConverter<PolyRelayerState>))]
    public PolyRelayerState? State { get; init; }
    [JsonPropertyName("error_msg")]
    public string? ErrorMessage { get; init; }
}
