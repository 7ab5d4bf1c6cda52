/*
 * Holds an optional integer min and max; either bound may be null.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

public class Range
{
    [JsonPropertyName("min")]
    public int? Min { get; set; }

    [JsonPropertyName("max")]
    public int? Max { get; set; }
}
