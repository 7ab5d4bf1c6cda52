/*
 * Detail part of an error, where the exception can arrive under either of two JSON keys, each
 * mapped to its own property.
 */
using System.Text.Json.Serialization;

namespace Betfair.Net.Api;

public sealed class BetfairErrorDetail
{
    [JsonPropertyName("APINGException")]
    public BetfairException? Betting { get; set; }

    [JsonPropertyName("AccountAPINGException")]
    public BetfairException? Account { get; set; }

    public string? Exceptionname { get; set; }
}
