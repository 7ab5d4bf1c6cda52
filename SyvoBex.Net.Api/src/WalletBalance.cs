/*
 * Per-currency figures for balance, available balance, overdraft and unmatched exposure, all
 * nullable decimals, so absent values stay null instead of 0.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WalletBalance
{
    [JsonPropertyName("currencyId")]
    public string? CurrencyId { get; set; }

    [JsonPropertyName("balance")]
    public decimal? Balance { get; set; }

    [JsonPropertyName("balanceAvailable")]
    public decimal? BalanceAvailable { get; set; }

    [JsonPropertyName("overdraft")]
    public decimal? Overdraft { get; set; }

    [JsonPropertyName("unmatchedExposure")]
    public decimal? UnmatchedExposure { get; set; }
}
