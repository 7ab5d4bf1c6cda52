/*
 * Deserialises one trade JSON object with System.Text.Json, binding each property by its
 * JsonPropertyName; Market and Order hold DocumentReference values that can be looked up in the
 * side lists of TradeResponse.
 */
using System.Text.Json.Serialization;
using SyvoBex.Net.Api.Enums;

namespace SyvoBex.Net.Api;

/// <summary>
/// A single trade as returned by the service; every field is nullable because any may be absent.
/// </summary>
public class Trade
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
    /// The JSON key is outcomeId while the property is RunnerId; serialization follows the
    /// attribute, so renaming the property keeps the wire shape, but changing the attribute does
    /// not.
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
}
