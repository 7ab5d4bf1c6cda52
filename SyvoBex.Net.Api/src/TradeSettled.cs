/*
 * Deserialises one settled trade JSON object with System.Text.Json; it has no base type shared
 * with Trade, so a field added to one class must be copied to the other by hand.
 */
using System.Text.Json.Serialization;
using SyvoBex.Net.Api.Enums;

namespace SyvoBex.Net.Api;

/// <summary>
/// Settled trade; same fields as Trade plus settlement time and the event's expected start.
/// </summary>
public class TradeSettled
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("walletId")]
    public string? WalletId { get; set; }

    [JsonPropertyName("market")]
    public DocumentReference? Market { get; set; }

    [JsonPropertyName("order")]
    public DocumentReference? Order { get; set; }

    [JsonPropertyName("side")]
    public Side? Side { get; set; }

    /// <summary>
    /// As in Trade, the JSON key outcomeId binds to RunnerId through the attribute, not through the
    /// property name.
    /// </summary>
    [JsonPropertyName("outcomeId")]
    public string? RunnerId { get; set; }

    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    [JsonPropertyName("profitLoss")]
    public decimal? ProfitLoss { get; set; }

    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }

    [JsonPropertyName("modifiedAt")]
    public DateTimeOffset? ModifiedAt { get; set; }

    /// <summary>
    /// A payload without this key leaves the property at its default of null.
    /// </summary>
    [JsonPropertyName("settledAt")]
    public DateTimeOffset? SettledAt { get; set; }

    [JsonPropertyName("eventExpectedStartTime")]
    public DateTimeOffset? EventExpectedStartTime { get; set; }
}
