using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Order the user mated with (raw API response).
/// </summary>
public sealed record PolyUserTradeMakerOrder
{
    /// <summary>
    /// Id of order
    /// </summary>
    [JsonPropertyName("order_id")]
    public required string OrderId { get; init; }
    /// <summary>
    /// API key of the order owner
    /// </summary>
    [JsonPropertyName("owner")]
    public required string Owner { get; init; }
    /// <summary>
    /// Address of the maker for this fill
    /// </summary>
    [JsonPropertyName("maker_address")]
    public string? MakerAddress { get; init; }
    /// <summary>
    /// Amount of the order that was matched in this fill
    /// </summary>
    [JsonPropertyName("matched_amount")]
    public required decimal MatchedAmount { get; init; }
    /// <summary>
    /// Price of the maker order leg for this fill
    /// </summary>
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }
    /// <summary>
    /// Fee rate in basis points applied to this maker leg
    /// </summary>
    [JsonPropertyName("fee_rate_bps")]
    public string? FeeRateBps { get; init; }
    /// <summary>
    /// Asset ID (token ID) for this maker order leg
    /// </summary>
    [JsonPropertyName("asset_id")]
    public required string AssetId { get; init; }
    /// <summary>
    /// Maker outcome label for this fill
    /// </summary>
    [JsonPropertyName("outcome")]
    public string? Outcome { get; init; }
    /// <summary>
    /// MAKER order side for this leg
    /// </summary>
    [JsonPropertyName("side"), JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public PolySide? Side { get; init; }
}
