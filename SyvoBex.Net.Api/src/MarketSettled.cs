using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A market settled object
/// </summary>
public class MarketSettled
{
    /// <summary>
    /// The market ID
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    /// <summary>
    /// The app ID which owns the event
    /// </summary>
    [JsonPropertyName("ownerAppId")]
    public string? OwnerAppId { get; set; }

    /// <summary>
    /// Reference to the owning event; the full event is supplied alongside in the response
    /// documents, not inlined here.
    /// </summary>
    [JsonPropertyName("event")]
    public DocumentReference? Event { get; set; }

    /// <summary>
    /// Market name (filled by textGenerationService) - it will also be used by the GraphQL search API
    /// </summary>
    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// Reference to the market type, which sets the outcome and winner ranges for this market.
    /// </summary>
    [JsonPropertyName("marketType")]
    public DocumentReference? MarketType { get; set; }

    /// <summary>
    /// Market value, as initially defined by the user. If the market type does not allow user values, this matches the Market type outcomes list
    /// </summary>
    [JsonPropertyName("marketValue")]
    public string? MarketValue { get; set; }

    /// <summary>
    /// If two markets have the same type and value pairs, use this integer to allow market creators to create different markets (can be any number or incremental counter)
    /// </summary>
    [JsonPropertyName("marketDiscriminator")]
    public string? MarketDiscriminator { get; set; }

    /// <summary>
    /// The currency used to trade this market. Only one currency can used by market
    /// </summary>
    [JsonPropertyName("currencyId")]
    public string? CurrencyId { get; set; }

    /// <summary>
    /// In-play status governs whether the market stays open once the event starts; every property
    /// here is nullable, so an omitted field reads as null rather than a default.
    /// </summary>
    [JsonPropertyName("inPlayStatus")]
    public InPlayStatus? InPlayStatus { get; set; }

    /// <summary>
    /// Delay for in-play trading (in seconds)
    /// </summary>
    [JsonPropertyName("inPlayDelay")]
    public int? InPlayDelay { get; set; }

    /// <summary>
    /// Cross-matching can be disabled to move the market to an independent non-regulated state
    /// </summary>
    [JsonPropertyName("crossMatchingEnabled")]
    public bool? CrossMatchingEnabled { get; set; }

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
    /// Action taken when the market reaches its lock time.
    /// </summary>
    [JsonPropertyName("marketLockAction")]
    public MarketLockAction? MarketLockAction { get; set; }

    /// <summary>
    /// Uses the same lock-action type as marketLockAction, applied when the event starts instead of
    /// at lock time.
    /// </summary>
    [JsonPropertyName("eventStartAction")]
    public MarketLockAction? EventStartAction { get; set; }

    /// <summary>
    /// Market lifecycle status; settledAt is set when this moves to SETTLED.
    /// </summary>
    [JsonPropertyName("status")]
    public Status? Status { get; set; }

    /// <summary>
    /// Reference to the outcome list for this market, resolved from the outcome documents sent with
    /// the response.
    /// </summary>
    [JsonPropertyName("marketOutcomes")]
    public DocumentReference? MarketOutcomes { get; set; }

    /// <summary>
    /// Time market was created
    /// </summary>
    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }

    /// <summary>
    /// Time market was last modified
    /// </summary>
    [JsonPropertyName("modifiedAt")]
    public DateTimeOffset? ModifiedAt { get; set; }

    /// <summary>
    /// The expected start time for the event this market is linked to
    /// </summary>
    [JsonPropertyName("eventExpectedStartTime")]
    public DateTimeOffset? EventExpectedStartTime { get; set; }
}
