using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A member market resource object
/// </summary>
/// <remarks>When a user requests participant markets, a summary market resource is returned. This has just enough information for a search engine to display its results</remarks>
public class MarketSummary
{
    /// <summary>
    /// The market ID
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// The market name
    /// </summary>
    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// Summary copy of the in-play status; the full market object carries the same value with more
    /// detail.
    /// </summary>
    [JsonPropertyName("inPlayStatus")]
    public InPlayStatus? InPlayStatus { get; set; }

    /// <summary>
    /// Market published state
    /// </summary>
    [JsonPropertyName("published")]
    public bool? Published { get; set; }

    /// <summary>
    /// Market suspended state
    /// </summary>
    [JsonPropertyName("suspended")]
    public bool? Suspended { get; set; }

    /// <summary>
    /// Lifecycle status of the market; settledAt is only meaningful once this reaches SETTLED.
    /// </summary>
    [JsonPropertyName("status")]
    public Status? Status { get; set; }

    /// <summary>
    /// The market should be locked (betting closes) for trading at this date and time. If not set, it locks as soon as possible if in-play status allows). A lock at date always results in the market locking regardless of in in-play status
    /// </summary>
    [JsonPropertyName("lockAt")]
    public DateTimeOffset? LockAt { get; set; }

    /// <summary>
    /// The market was settled at this date and time. This is the moment when the status was moved to SETTLED
    /// </summary>
    [JsonPropertyName("settledAt")]
    public DateTimeOffset? SettledAt { get; set; }

    /// <summary>
    /// Reference to the owning event; match it against the event summaries in the same response to
    /// get the event details.
    /// </summary>
    [JsonPropertyName("event")]
    public DocumentReference? Event { get; set; }
}
