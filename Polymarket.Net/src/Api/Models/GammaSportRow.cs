/*
 * Immutable JSON model for one sport entry. Each camelCase key maps to a nullable property, so
 * absent keys deserialize as null.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

public sealed record GammaSportRow
{
    [JsonPropertyName("name")]
    public string? Name { get; init; }

    /// <summary>
    /// Tags arrives as one string, not a list, and is not split here.
    /// </summary>
    [JsonPropertyName("tags")]
    public string? Tags { get; init; }

    [JsonPropertyName("primaryTagId")]
    public long? PrimaryTagId { get; init; }

    [JsonPropertyName("resolution")]
    public string? Resolution { get; init; }

    [JsonPropertyName("image")]
    public string? Image { get; init; }
}
