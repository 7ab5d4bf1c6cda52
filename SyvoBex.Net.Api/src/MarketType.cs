using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A market type resource object
/// </summary>
public class MarketType
{
    /// <summary>
    /// A meaningful market category ID (unique across the system)
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// Bounds the number of outcomes a market of this type may have; null when the response omits
    /// it.
    /// </summary>
    [JsonPropertyName("outcomesRange")]
    public Range? OutcomesRange { get; set; }

    /// <summary>
    /// Bounds the number of outcomes that may win in a market of this type.
    /// </summary>
    [JsonPropertyName("winnersRange")]
    public Range? WinnersRange { get; set; }

    /// <summary>
    /// Time market type was created
    /// </summary>
    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }

    /// <summary>
    /// Time market type was last modified
    /// </summary>
    [JsonPropertyName("modifiedAt")]
    public DateTimeOffset? ModifiedAt { get; set; }
}
