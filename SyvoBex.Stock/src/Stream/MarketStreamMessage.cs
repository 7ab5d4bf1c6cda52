/*
 * Plain data classes that System.Text.Json fills from stream messages: a price update carries a
 * list of price levels, and a status update carries a market's state flags. Every property is
 * nullable, so a field missing from the JSON stays null instead of taking a default.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SyvoBex.Stock.Stream;

public sealed class MarketPriceUpdateMessage
{
    [JsonPropertyName("updateType")]
    public string? UpdateType { get; set; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; set; }

    [JsonPropertyName("eventId")]
    public string? EventId { get; set; }

    [JsonPropertyName("eventGroupId")]
    public string? EventGroupId { get; set; }

    [JsonPropertyName("categoryId")]
    public string? CategoryId { get; set; }

    [JsonPropertyName("subCategoryId")]
    public string? SubCategoryId { get; set; }

    /// <summary>
    /// Null when the message has no "prices" field, which is different from an empty list.
    /// </summary>
    [JsonPropertyName("prices")]
    public List<StreamPriceLevel>? Prices { get; set; }
}

public sealed class MarketStatusUpdateMessage
{
    [JsonPropertyName("marketId")]
    public string? MarketId { get; set; }

    [JsonPropertyName("eventId")]
    public string? EventId { get; set; }

    [JsonPropertyName("status")]
    public string? Status { get; set; }

    [JsonPropertyName("published")]
    public bool? Published { get; set; }

    /// <summary>
    /// Nullable so that a missing flag reads as null, not false.
    /// </summary>
    [JsonPropertyName("suspended")]
    public bool? Suspended { get; set; }

    [JsonPropertyName("inPlayStatus")]
    public string? InPlayStatus { get; set; }
}

public sealed class StreamPriceLevel
{
    [JsonPropertyName("side")]
    public string? Side { get; set; }

    /// <summary>
    /// The JSON key "outcomeId" maps to RunnerId, so renaming either one breaks the mapping.
    /// </summary>
    [JsonPropertyName("outcomeId")]
    public string? RunnerId { get; set; }

    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    [JsonPropertyName("liquidity")]
    public decimal? Liquidity { get; set; }

    [JsonPropertyName("change")]
    public decimal? Change { get; set; }

    /// <summary>
    /// Read as a DateTimeOffset, so the incoming time keeps its offset.
    /// </summary>
    [JsonPropertyName("validAt")]
    public DateTimeOffset? ValidAt { get; set; }
}
