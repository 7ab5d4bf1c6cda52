/*
 * Pairs a nullable currency id with a non-nullable overdraft limit that defaults to 0.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class UpdateWalletOverdraftRequest
{
    [JsonPropertyName("currencyId")]
    public string? CurrencyId { get; set; }

    [JsonPropertyName("newOverdraftLimit")]
    public decimal NewOverdraftLimit { get; set; }
}
