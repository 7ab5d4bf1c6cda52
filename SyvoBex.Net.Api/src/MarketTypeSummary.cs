using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A member market type resource object
/// </summary>
/// <remarks>When a user requests markets, a summary market type resource is returned. This has just enough information for a search engine to display its results</remarks>
public class MarketTypeSummary
{
    /// <summary>
    /// A meaningful market category ID (unique across the system)
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("outcomesRange")]
    public Range? OutcomesRange { get; set; }

    [JsonPropertyName("winnersRange")]
    public Range? WinnersRange { get; set; }
}
