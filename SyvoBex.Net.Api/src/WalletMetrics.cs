/*
 * Groups five WalletMetric entries for open, matched, cancelled, settled and voided; each entry is
 * nullable, so check it for null before reading its Total or Count.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WalletMetrics
{
    [JsonPropertyName("open")]
    public WalletMetric? Open { get; set; }

    [JsonPropertyName("matched")]
    public WalletMetric? Matched { get; set; }

    [JsonPropertyName("cancelled")]
    public WalletMetric? Cancelled { get; set; }

    [JsonPropertyName("settled")]
    public WalletMetric? Settled { get; set; }

    [JsonPropertyName("voided")]
    public WalletMetric? Voided { get; set; }
}
