using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// The fee schedule (https://docs.polymarket.com/trading/fees#fee-structure)
/// </summary>
public sealed record PolyFeeSchedule
{
    /// <summary>
    /// Fee rate
    /// </summary>
    [JsonPropertyName("rate")]
    public decimal? Rate { get; init; }

    /// <summary>
    /// Fee exponent
    /// </summary>
    [JsonPropertyName("exponent")]
    public decimal? Exponent { get; init; }

    /// <summary>
    /// Whether the fee is applied only to taker orders
    /// </summary>
    [JsonPropertyName("takerOnly")]
    public bool? TakerOnly { get; init; }

    /// <summary>
    /// The rebate rate as a portion of the taker fees
    /// </summary>
    [JsonPropertyName("rebateRate")]
    public decimal? RebateRate { get; init; }
}
