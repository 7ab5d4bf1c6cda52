/*
 * Holds one sports update read by System.Text.Json, mapping each camelCase JSON field to a
 * nullable property so that fields absent from a message stay null.
 */
using Microsoft.Extensions.Logging;
using Polymarket.Net.Api.Clob;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

public sealed class PolySportsMessage
{
    /// <summary>
    /// Only this property uses a custom converter; the others use default System.Text.Json
    /// handling, where a JSON value of the wrong type throws.
    /// </summary>
    [JsonPropertyName("gameId")]
    [JsonConverter(typeof(LooseStringConverter))]
    public string? GameId { get; set; }
    [JsonPropertyName("leagueAbbreviation")] public string? League { get; set; }
    [JsonPropertyName("homeTeam")] public string? HomeTeam { get; set; }
    [JsonPropertyName("awayTeam")] public string? AwayTeam { get; set; }
    [JsonPropertyName("status")] public string? Status { get; set; }
    [JsonPropertyName("live")] public bool? Live { get; set; }
    [JsonPropertyName("ended")] public bool? Ended { get; set; }
    [JsonPropertyName("score")] public string? Score { get; set; }
    [JsonPropertyName("period")] public string? Period { get; set; }
    [JsonPropertyName("elapsed")] public string? Elapsed { get; set; }
    /// <summary>
    /// The default converter expects ISO 8601 text here, and a value it cannot parse fails the
    /// whole message.
    /// </summary>
    [JsonPropertyName("finishedAt")] public DateTimeOffset? FinishedAt { get; set; }
    [JsonPropertyName("finishedTimestamp")] public DateTimeOffset? FinishedTimestamp { get; set; }
    [JsonPropertyName("turn")] public string? Turn { get; set; }
    [JsonPropertyName("metadataGameId")] public string? MetadataGameId { get; set; }
    [JsonPropertyName("eventState")] public PolySportsState? EventState { get; set; }
}
