/*
 * Maps "_meta" and an "apiKeys" list of wallet API keys; either may be null.
 */
using GalmeLia.Net.Util;
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WalletAPIKeyResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("apiKeys")]
    public List<WalletAPIKey>? ApiKeys { get; set; }
}
