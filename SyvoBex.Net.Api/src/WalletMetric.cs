/*
 * Pairs a nullable decimal total with a nullable integer count.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WalletMetric
{
    [JsonPropertyName("total")]
    public decimal? Total { get; set; }

    [JsonPropertyName("count")]
    public int? Count { get; set; }
}
