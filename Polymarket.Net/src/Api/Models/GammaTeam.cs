/*
 * Immutable JSON model for a team, holding nullable name, ordering and logo strings.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

public sealed record GammaTeam
{
    [JsonPropertyName("name")]
    public string? Name { get; init; }

    /// <summary>
    /// Ordering is text, not a number.
    /// </summary>
    [JsonPropertyName("ordering")]
    public string? Ordering { get; init; }

    [JsonPropertyName("logo")]
    public string? Logo { get; init; }
}
