using System.Text.Json.Serialization;
using SyvoBex.Net.Api.Enums;

namespace SyvoBex.Net.Api;

/// <summary>
/// An order settled object
/// </summary>
public class OrderSettled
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
    /// Reference to the settled market; look it up in the accompanying market summaries.
    /// </summary>
    [JsonPropertyName("market")]
    public DocumentReference? Market { get; set; }

    /// <summary>
    /// User identifier
    /// </summary>
    [JsonPropertyName("walletId")]
    public string? WalletId { get; set; }

    /// <summary>
    /// Back or lay side of the settled order.
    /// </summary>
    [JsonPropertyName("side")]
    public Side? Side { get; set; }

    /// <summary>
    /// Reads and writes the JSON outcomeId under the RunnerId name.
    /// </summary>
    [JsonPropertyName("outcomeId")]
    public string? RunnerId { get; set; }

    /// <summary>
    /// Display title of the outcome.
    /// </summary>
    [JsonPropertyName("outcomeTitle")]
    public string? OutcomeTitle { get; set; }

    /// <summary>
    /// Price (odds) of the order.
    /// </summary>
    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    /// <summary>
    /// Total stake requested on the order.
    /// </summary>
    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    /// <summary>
    /// Stake left unmatched when the order settled.
    /// </summary>
    [JsonPropertyName("stakeUnmatched")]
    public decimal? StakeUnmatched { get; set; }

    /// <summary>
    /// Stake voided on the order.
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
    /// Final order status at settlement.
    /// </summary>
    [JsonPropertyName("status")]
    public OrderStatus? Status { get; set; }

    /// <summary>
    /// Matching behaviour the order was placed with.
    /// </summary>
    [JsonPropertyName("matchBehavior")]
    public MatchBehavior? MatchBehavior { get; set; }

    /// <summary>
    /// Cancellation reason, filled only for cancelled orders.
    /// </summary>
    [JsonPropertyName("cancellationReason")]
    public string? CancellationReason { get; set; }

    /// <summary>
    /// The settled time of the order (or wallet position)
    /// </summary>
    [JsonPropertyName("settledAt")]
    public DateTimeOffset? SettledAt { get; set; }

    /// <summary>
    /// The expected start time for the event this market is linked to
    /// </summary>
    [JsonPropertyName("eventExpectedStartTime")]
    public DateTimeOffset? EventExpectedStartTime { get; set; }
}
