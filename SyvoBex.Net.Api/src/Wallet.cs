using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A wallet with one balance per currency it holds.
/// </summary>
public class Wallet
{
    [JsonPropertyName("balances")]
    public List<WalletBalance>? Balances { get; set; }
}
