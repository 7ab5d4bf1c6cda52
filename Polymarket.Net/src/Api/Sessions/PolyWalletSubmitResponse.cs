/*
 * Reads a submit reply's transaction id and relayer state.
 */
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolyWalletSubmitResponse
{
    [JsonPropertyName("transactionID")]
    public string TransactionId { get; init; }

    /// <summary>
    /// State is parsed from a PolyRelayerState name string and stays null when absent.
    /// </summary>
    [JsonPropertyName("state")]
    [JsonConverter(typeof(JsonStringEnumConverter<PolyRelayerState>))]
    public PolyRelayerState? State { get; init; }
}
