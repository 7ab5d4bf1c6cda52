/*
 * Holds a currency id, an amount and a destination address, all nullable, so an omitted amount
 * stays null rather than 0.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WithdrawalRequestRequest
{
    [JsonPropertyName("currencyId")]
    public string? CurrencyId { get; set; }

    [JsonPropertyName("amount")]
    public decimal? Amount { get; set; }

    [JsonPropertyName("toAddress")]
    public string? ToAddress { get; set; }
}
