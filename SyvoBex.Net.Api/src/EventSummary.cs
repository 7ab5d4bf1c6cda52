using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An event side-loaded with markets, orders or trades; its group leads to its sport.
/// </summary>
public class EventSummary
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("expectedStartTime")]
    public DateTimeOffset? ExpectedStartTime { get; set; }
    [JsonPropertyName("eventGroup")]
    public DocumentReference? EventGroup { get; set; }
}

/// <summary>
/// A league or competition; its subcategory is the sport.
/// </summary>
public class EventGroupSummary
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("subcategory")]
    public DocumentReference? Subcategory { get; set; }
}

/// <summary>
/// The event group as the events endpoint side-loads it.
/// </summary>
public class EventGroupSummaryWithDates : EventGroupSummary
{
}

public class SubcategorySummary
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}

/// <summary>
/// The subcategory as the events endpoint side-loads it.
/// </summary>
public class SubcategorySummaryWithDates : SubcategorySummary
{
}

public class MarketOutcomeSummary
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("title")]
    public string? Title { get; set; }
    /// <summary>
    /// Null when the outcome carries no position in the market's list.
    /// </summary>
    [JsonPropertyName("ordering")]
    public int? Ordering { get; set; }
}

/// <summary>
/// Side-loaded documents nothing reads beyond their id.
/// </summary>
public class EventParticipant
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}

public class ExternalReference
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}

public class Transaction
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}

public class Currency
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}
