/*
 * Holds one order book snapshot read from JSON with System.Text.Json. It carries identifiers and a
 * hash, bid and ask lists of ClobLevel price levels, and trading limits. Every member is required,
 * so a payload missing any field fails to deserialize.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

public sealed record ClobBook
{
    [JsonPropertyName("market")]
    public required string Market { get; init; }

    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    [JsonPropertyName("timestamp")]
    public required string Timestamp { get; init; }

    [JsonPropertyName("hash")]
    public required string Hash { get; init; }

    [JsonPropertyName("bids")]
    public required List<ClobLevel> Bids { get; init; }

    [JsonPropertyName("asks")]
    public required List<ClobLevel> Asks { get; init; }

    [JsonPropertyName("min_order_size")]
    public required decimal MinOrderSize { get; init; }

    [JsonPropertyName("tick_size")]
    public required decimal TickSize { get; init; }

    [JsonPropertyName("neg_risk")]
    public required bool NegRisk { get; init; }

    /// <summary>
    /// Kept as the raw JSON string, unlike the decimal size and tick fields.
    /// </summary>
    [JsonPropertyName("last_trade_price")]
    public required string LastTradePrice { get; init; }
}
