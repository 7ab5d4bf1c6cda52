using Polymarket.Net.Api.Enums;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Maker order
/// </summary>
public sealed record PolyMakerOrder
{
    /// <summary>
    /// The order id
    /// </summary>
    [JsonPropertyName("order_id")]
    public required string OrderId { get; init; }

    /// <summary>
    /// Owner's API key (the owner of the trade may have different API key than the maker of the order)
    /// </summary>
    [JsonPropertyName("owner")]
    public required string Owner { get; init; }

    /// <summary>
    /// Address of the maker of the order
    /// </summary>
    [JsonPropertyName("maker_address")]
    public string? MakerAddress { get; init; }

    /// <summary>
    /// The amount matched from the maker order
    /// </summary>
    [JsonPropertyName("matched_amount")]
    public required decimal MatchedAmount { get; init; }

    /// <summary>
    /// The order price
    /// </summary>
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }

    /// <summary>
    /// The fee rate in basis points
    /// </summary>
    [JsonPropertyName("fee_rate_bps")]
    public string? FeeRateBps { get; init; }

    /// <summary>
    /// The asset token id
    /// </summary>
    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }

    /// <summary>
    /// Outcome of the order
    /// </summary>
    [JsonPropertyName("outcome")]
    public string? Outcome { get; init; }

    /// <summary>
    /// Trading side of the order
    /// </summary>
    [JsonPropertyName("side")]
    [JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public PolySide? Side { get; init; }
}
