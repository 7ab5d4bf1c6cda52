/*
 * Defines the two subscription requests and the history entry returned for them. Both requests
 * mark every member required, so an initializer must supply either a vendor client id with an
 * application key, or a subscription token. Every date in a history entry is nullable, so a date
 * the reply lacks, such as CancellationDateTime, stays null.
 */
using System;
using System.Text.Json.Serialization;

namespace Betfair.Net.Api;

/// <summary>Request for the subscription history of a vendor client.</summary>
public sealed class SubscriptionHistoryRequest
{
    [JsonPropertyName("vendorClientId")]
    public required string VendorClientId { get; init; }

    [JsonPropertyName("applicationKey")]
    public required string ApplicationKey { get; init; }
}

/// <summary>Request carrying a subscription token.</summary>
public sealed class SubscriptionTokenRequest
{
    [JsonPropertyName("subscriptionToken")]
    public required string SubscriptionToken { get; init; }
}

/// <summary>Entry of a subscription history.</summary>
public sealed class SubscriptionHistoryItem
{
    public string? SubscriptionToken { get; set; }

    public DateTimeOffset? ExpiryDateTime { get; set; }

    public DateTimeOffset? ExpiredDateTime { get; set; }

    public DateTimeOffset? CreatedDateTime { get; set; }

    public DateTimeOffset? ActivationDateTime { get; set; }

    public DateTimeOffset? CancellationDateTime { get; set; }

    public string? SubscriptionStatus { get; set; }

    public string? ClientReference { get; set; }
}
