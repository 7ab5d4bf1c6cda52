/*
 * Models a Gamma API event as an immutable record that System.Text.Json deserializes from
 * camelCase keys, grouping a list of GammaMarket entries under one title and slug. All members are
 * nullable and init-only, so absent fields stay null. Tags, teams and metadata are nested records
 * that are read in the same pass.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Gamma event — groups related markets.
/// </summary>
public sealed record GammaEvent
{
    [JsonPropertyName("id")]
    public string? Id { get; init; }

    [JsonPropertyName("title")]
    public string? Title { get; init; }

    [JsonPropertyName("slug")]
    public string? Slug { get; init; }

    [JsonPropertyName("startDate")]
    public DateTimeOffset? StartDate { get; init; }

    /// <summary>
    /// This is parsed as DateTimeOffset, so a value that is not ISO 8601 makes the whole event fail
    /// to deserialize.
    /// </summary>
    [JsonPropertyName("endDate")]
    public DateTimeOffset? EndDate { get; init; }

    [JsonPropertyName("volume")]
    public decimal? Volume { get; init; }

    [JsonPropertyName("markets")]
    public List<GammaMarket>? Markets { get; init; }

    /// <summary>
    /// This is read through LooseStringConverter, not through default string handling, which throws
    /// when the JSON token is a number.
    /// </summary>
    [JsonPropertyName("parentEventId")]
    [JsonConverter(typeof(LooseStringConverter))]
    public string? ParentEventId { get; init; }

    [JsonPropertyName("tags")]
    public List<GammaTag>? Tags { get; init; }

    // Sports-specific fields (not all events have these)
    [JsonPropertyName("gameId")]
    [JsonConverter(typeof(LooseStringConverter))]
    public string? GameId { get; init; }

    [JsonPropertyName("icon")]
    public string? Icon { get; init; }

    [JsonPropertyName("live")]
    public bool? Live { get; init; }

    [JsonPropertyName("ended")]
    public bool? Ended { get; init; }

    [JsonPropertyName("score")]
    public string? Score { get; init; }

    [JsonPropertyName("period")]
    public string? Period { get; init; }

    [JsonPropertyName("teams")]
    public List<GammaTeam>? Teams { get; init; }

    [JsonPropertyName("eventMetadata")]
    public GammaEventMetadata? EventMetadata { get; init; }
}
