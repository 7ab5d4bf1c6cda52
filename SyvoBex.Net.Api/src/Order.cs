using System.Text.Json.Serialization;
using SyvoBex.Net.Api.Enums;

namespace SyvoBex.Net.Api;

/// <summary>
/// An order object
/// </summary>
public class Order : OrderResult
{
    /// <summary>
    /// Order identifier
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// The app ID which owns the market
    /// </summary>
    [JsonPropertyName("appId")]
    public string? AppId { get; set; }

    /// <summary>
    /// Reference to the market; look it up in the market summaries returned with the order.
    /// </summary>
    [JsonPropertyName("market")]
    public DocumentReference? Market { get; set; }

    /// <summary>
    /// User identifier
    /// </summary>
    [JsonPropertyName("walletId")]
    public string? WalletId { get; set; }

    /// <summary>
    /// Back or lay side of the order.
    /// </summary>
    [JsonPropertyName("side")]
    public Side? Side { get; set; }

    /// <summary>
    /// Maps the JSON outcomeId onto RunnerId, so serialized payloads use the outcome name.
    /// </summary>
    [JsonPropertyName("outcomeId")]
    public string? RunnerId { get; set; }

    /// <summary>
    /// Display title of the outcome the order is placed on.
    /// </summary>
    [JsonPropertyName("outcomeTitle")]
    public string? OutcomeTitle { get; set; }

    /// <summary>
    /// Price (odds) requested for the order, held as decimal to avoid rounding in stake arithmetic.
    /// </summary>
    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    /// <summary>
    /// Total stake requested on the order.
    /// </summary>
    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    /// <summary>
    /// Part of the stake not yet matched; it falls as trades fill the order.
    /// </summary>
    [JsonPropertyName("stakeUnmatched")]
    public decimal? StakeUnmatched { get; set; }

    /// <summary>
    /// Part of the stake voided and no longer live.
    /// </summary>
    [JsonPropertyName("stakeVoided")]
    public decimal? StakeVoided { get; set; }

    /// <summary>
    /// Keep this unmatched order when the market is locked. This defaults to false
    /// </summary>
    [JsonPropertyName("keepWhenInPlay")]
    public bool? KeepWhenInPlay { get; set; }

    /// <summary>
    /// Time when the order was created
    /// </summary>
    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }

    /// <summary>
    /// Time when the order was last modified
    /// </summary>
    [JsonPropertyName("modifiedAt")]
    public DateTimeOffset? ModifiedAt { get; set; }

    /// <summary>
    /// Commission rate ID for the order
    /// </summary>
    [JsonPropertyName("commissionRateId")]
    public string? CommissionRateId { get; set; }

    /// <summary>
    /// User-defined order reference
    /// </summary>
    [JsonPropertyName("reference")]
    public string? Reference { get; set; }

    /// <summary>
    /// Current order status; cancellationReason is only expected once the order is cancelled.
    /// </summary>
    [JsonPropertyName("status")]
    public OrderStatus? Status { get; set; }

    /// <summary>
    /// Matching behaviour requested for the order.
    /// </summary>
    [JsonPropertyName("matchBehavior")]
    public MatchBehavior? MatchBehavior { get; set; }

    /// <summary>
    /// Reason text, set only when the order was cancelled.
    /// </summary>
    [JsonPropertyName("cancellationReason")]
    public string? CancellationReason { get; set; }
}
