/*
 * Gamma API market JSON maps onto this record through System.Text.Json, each property bound to its
 * camelCase key. Every property is nullable, so a key the answer leaves out stays null rather than
 * taking a default. Nothing here parses or checks values beyond what the serializer does.
 */
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Gamma market — one condition with its outcome tokens. Outcomes and ClobTokenIds are JSON arrays
/// carried inside strings (e.g. "[\"Yes\", \"No\"]"), paired by index.
/// </summary>
public sealed record GammaMarket
{
    [JsonPropertyName("conditionId")]
    public string? ConditionId { get; init; }

    [JsonPropertyName("question")]
    public string? Question { get; init; }

    [JsonPropertyName("groupItemTitle")]
    public string? GroupItemTitle { get; init; }

    [JsonPropertyName("icon")]
    public string? Icon { get; init; }

    [JsonPropertyName("image")]
    public string? Image { get; init; }

    [JsonPropertyName("outcomes")]
    public string? Outcomes { get; init; }

    [JsonPropertyName("clobTokenIds")]
    public string? ClobTokenIds { get; init; }

    /// <summary>
    /// Kept as raw text, so any format the API sends reads without error. EventStartTime below must
    /// instead be a date the serializer can parse as DateTimeOffset, or reading the whole market
    /// fails.
    /// </summary>
    [JsonPropertyName("gameStartTime")]
    public string? GameStartTime { get; init; }

    [JsonPropertyName("eventStartTime")]
    public DateTimeOffset? EventStartTime { get; init; }

    /// <summary>
    /// Nullable flags tell a missing key (null) apart from an explicit false; each caller decides
    /// how to treat null.
    /// </summary>
    [JsonPropertyName("active")]
    public bool? Active { get; init; }

    [JsonPropertyName("closed")]
    public bool? Closed { get; init; }

    [JsonPropertyName("archived")]
    public bool? Archived { get; init; }

    [JsonPropertyName("acceptingOrders")]
    public bool? AcceptingOrders { get; init; }

    [JsonPropertyName("feesEnabled")]
    public bool? FeesEnabled { get; init; }

    [JsonPropertyName("negRisk")]
    public bool? NegRisk { get; init; }

    [JsonPropertyName("umaResolutionStatus")]
    public string? UmaResolutionStatus { get; init; }

    [JsonPropertyName("version")]
    public string? Version { get; init; }

    [JsonPropertyName("feeSchedule")]
    public PolyFeeSchedule? FeeSchedule { get; init; }

    [JsonPropertyName("orderMinSize")]
    public decimal? OrderMinSize { get; init; }

    [JsonPropertyName("volumeNum")]
    public decimal? VolumeNum { get; init; }

    [JsonPropertyName("sportsMarketType")]
    public string? SportsMarketType { get; init; }

    [JsonPropertyName("events")]
    public List<GammaEvent>? Events { get; init; }
}
