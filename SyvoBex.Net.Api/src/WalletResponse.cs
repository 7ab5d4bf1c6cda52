/*
 * Maps "_meta" and a "wallets" list; either stays null when absent.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WalletResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("wallets")]
    public List<Wallet>? Wallets { get; set; }
}
