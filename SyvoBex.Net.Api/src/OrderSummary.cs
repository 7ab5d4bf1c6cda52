using System.Text.Json.Serialization;
using SyvoBex.Net.Api.Enums;

namespace SyvoBex.Net.Api;

/// <summary>
/// A member order resource object
/// </summary>
/// <remarks>When a user requests participant orders, a summary order resource is returned. This has just enough information for a search engine to display its results</remarks>
public class OrderSummary
{
    /// <summary>
    /// Order identifier
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// Reference to the market; resolve it through the market summaries in the same response.
    /// </summary>
    [JsonPropertyName("market")]
    public DocumentReference? Market { get; set; }

    /// <summary>
    /// The order side
    /// </summary>
    [JsonPropertyName("side")]
    public Side? Side { get; set; }

    /// <summary>
    /// Market runner ID
    /// </summary>
    [JsonPropertyName("outcomeId")]
    public string? RunnerId { get; set; }

    /// <summary>
    /// Display title of the outcome.
    /// </summary>
    [JsonPropertyName("outcomeTitle")]
    public string? OutcomeTitle { get; set; }

    /// <summary>
    /// Requested price (odds), held as decimal.
    /// </summary>
    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    /// <summary>
    /// The user-defined stake (in the LOB currency) on the API order
    /// </summary>
    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    /// <summary>
    /// Remaining unmatched part of stake on the API order
    /// </summary>
    [JsonPropertyName("stakeUnmatched")]
    public decimal? StakeUnmatched { get; set; }

    /// <summary>
    /// Part of the stake voided on the API order.
    /// </summary>
    [JsonPropertyName("stakeVoided")]
    public decimal? StakeVoided { get; set; }

    /// <summary>
    /// Current status of the order.
    /// </summary>
    [JsonPropertyName("status")]
    public OrderStatus? Status { get; set; }

    /// <summary>
    /// User-defined order reference
    /// </summary>
    [JsonPropertyName("reference")]
    public string? Reference { get; set; }
}
