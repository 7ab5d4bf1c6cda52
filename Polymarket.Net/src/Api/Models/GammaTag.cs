/*
 * Immutable JSON model for a tag. Every property is nullable, so missing keys deserialize as null
 * instead of failing.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

public sealed record GammaTag
{
    /// <summary>
    /// Id is a string here, unlike the numeric PrimaryTagId.
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; init; }

    [JsonPropertyName("label")]
    public string? Label { get; init; }

    [JsonPropertyName("slug")]
    public string? Slug { get; init; }

    [JsonPropertyName("activeEventsCount")]
    public int? ActiveEventsCount { get; init; }

    /// <summary>
    /// PublishedAt stays raw text and is not parsed as a date.
    /// </summary>
    [JsonPropertyName("publishedAt")]
    public string? PublishedAt { get; init; }
}
