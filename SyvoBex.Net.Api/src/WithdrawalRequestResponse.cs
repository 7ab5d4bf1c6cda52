/*
 * Maps "_meta" and a "withdrawalRequests" list; both stay null when the JSON lacks them.
 */
using GalmeLia.Net.Util;
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class WithdrawalRequestResponse
{
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }
    [JsonPropertyName("withdrawalRequests")]
    public List<WithdrawalRequest>? WithdrawalRequests { get; set; }
}
