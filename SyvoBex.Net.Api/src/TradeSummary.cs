/*
 * Trade record with an order reference, id, price, stake, profit or loss and creation time; every
 * field is nullable, so absent values stay null, not zero.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class TradeSummary
{
    [JsonPropertyName("order")]
    public DocumentReference? Order { get; set; }

    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    [JsonPropertyName("profitLoss")]
    public decimal? ProfitLoss { get; set; }

    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }
}
