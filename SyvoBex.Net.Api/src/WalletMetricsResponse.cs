/*
 * Maps "_meta" and a single WalletMetrics object rather than a list.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WalletMetricsResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("walletMetrics")]
    public WalletMetrics? WalletMetrics { get; set; }
}
