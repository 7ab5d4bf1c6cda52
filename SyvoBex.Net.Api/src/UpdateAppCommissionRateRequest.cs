/*
 * The rate is a non-nullable decimal, so with default options an unset rate serializes as 0.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class UpdateAppCommissionRateRequest
{
    [JsonPropertyName("commissionRate")]
    public decimal CommissionRate { get; set; }
}
