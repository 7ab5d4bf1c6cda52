/*
 * Holds the reply to a submitted session request. It is read from camelCase names, unlike the
 * snake_case relayer transaction record.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

public sealed record PolySessionSubmitResponse
{
    [JsonPropertyName("operationId")]
    public string? OperationId { get; init; }
    [JsonPropertyName("transactionId")]
    public string? TransactionId { get; init; }
    [JsonPropertyName("transactionHash")]
    public string? TransactionHash { get; init; }
    /// <summary>
    /// Status is a plain string rather than an enum, so any value the server sends is kept as it
    /// is.
    /// </summary>
    [JsonPropertyName("status")]
    public string? Status { get; init; }
}
