/*
 * Date is non-nullable, so an unset instance serializes as DateTimeOffset.MinValue.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class UpdateDateRequest
{
    [JsonPropertyName("date")]
    public DateTimeOffset Date { get; set; }
}
