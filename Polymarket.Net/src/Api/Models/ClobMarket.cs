/*
 * Describes a CLOB market and its tokens as immutable records that System.Text.Json fills, mapping
 * snake_case JSON keys to properties through JsonPropertyName. Every property is nullable and
 * init-only, so a field missing from the payload stays null instead of turning into false or zero,
 * and callers must check for null before using it. Each market carries its tokens as a nested list
 * of ClobToken, and each token pairs a token id with an outcome and a price.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// CLOB market. Token IDs are embedded.
/// </summary>
public sealed record ClobMarket
{
    [JsonPropertyName("condition_id")]
    public string? ConditionId { get; init; }

    [JsonPropertyName("question")]
    public string? Question { get; init; }

    [JsonPropertyName("market_slug")]
    public string? MarketSlug { get; init; }

    /// <summary>
    /// A nullable bool lets callers tell "not sent" apart from an explicit false.
    /// </summary>
    [JsonPropertyName("active")]
    public bool? Active { get; init; }

    [JsonPropertyName("closed")]
    public bool? Closed { get; init; }

    [JsonPropertyName("archived")]
    public bool? Archived { get; init; }

    [JsonPropertyName("accepting_orders")]
    public bool? AcceptingOrders { get; init; }

    [JsonPropertyName("enable_order_book")]
    public bool? EnableOrderBook { get; init; }

    [JsonPropertyName("neg_risk")]
    public bool? NegRisk { get; init; }

    [JsonPropertyName("version")]
    public string? Version { get; init; }

    /// <summary>
    /// Decimal keeps tick and size values exact, with no binary rounding.
    /// </summary>
    [JsonPropertyName("minimum_tick_size")]
    public decimal? MinimumTickSize { get; init; }

    [JsonPropertyName("minimum_order_size")]
    public decimal? MinimumOrderSize { get; init; }

    [JsonPropertyName("seconds_delay")]
    public int? SecondsDelay { get; init; }

    /// <summary>
    /// Kept as raw text, so an odd format here cannot fail deserialization, unlike EndDateIso,
    /// which throws a JsonException if its value is not ISO 8601.
    /// </summary>
    [JsonPropertyName("game_start_time")]
    public string? GameStartTime { get; init; }

    [JsonPropertyName("end_date_iso")]
    public DateTimeOffset? EndDateIso { get; init; }

    /// <summary>
    /// This is null when the key is absent, which is distinct from an empty list.
    /// </summary>
    [JsonPropertyName("tokens")]
    public List<ClobToken>? Tokens { get; init; }
}

public sealed record ClobToken
{
    [JsonPropertyName("token_id")]
    public string? TokenId { get; init; }

    [JsonPropertyName("outcome")]
    public string? Outcome { get; init; }

    [JsonPropertyName("price")]
    public decimal? Price { get; init; }
}
