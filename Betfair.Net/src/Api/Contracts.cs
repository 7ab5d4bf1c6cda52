using System.Text.Json.Serialization;
using Betfair.Net.Api.Enums;

namespace Betfair.Net.Api;

/// <summary>
/// Brief description of an event type.
/// </summary>
public sealed class EventType
{
    /// <summary>
    /// Unique identifier of the event type.
    /// </summary>
    public string? Id { get; set; }

    /// <summary>
    /// Display name of the event type.
    /// </summary>
    public string? Name { get; set; }
}

/// <summary>
/// Result item for <c>listEventTypes</c>.
/// </summary>
public sealed class EventTypeResult
{
    /// <summary>
    /// Event type metadata.
    /// </summary>
    public EventType? EventType { get; set; }

    /// <summary>
    /// Number of markets for this event type.
    /// </summary>
    public int MarketCount { get; set; }
}

/// <summary>
/// Back/lay/traded prices per runner.
/// </summary>
public sealed class ExchangePrices
{
    /// <summary>
    /// Best available back prices.
    /// </summary>
    public List<PriceSize>? AvailableToBack { get; set; }

    /// <summary>
    /// Best available lay prices.
    /// </summary>
    public List<PriceSize>? AvailableToLay { get; set; }

    /// <summary>
    /// Volume traded at each price.
    /// </summary>
    public List<PriceSize>? TradedVolume { get; set; }
}

/// <summary>
/// Response from the login service.
/// </summary>
public sealed class IdentityResponse
{
    /// <summary>
    /// Session token.
    /// </summary>
    public string? Token { get; set; }

    /// <summary>
    /// Login product.
    /// </summary>
    public string? Product { get; set; }

    /// <summary>
    /// Outcome, e.g. <c>SUCCESS</c> or <c>FAIL</c>.
    /// </summary>
    public string? Status { get; set; }

    /// <summary>
    /// Error code when status is not SUCCESS (e.g. <c>INVALID_USERNAME_OR_PASSWORD</c>).
    /// </summary>
    public string? Error { get; set; }

    /// <summary>
    /// True when <see cref="Status"/> is <c>SUCCESS</c> and <see cref="Error"/> is empty.
    /// </summary>
    public bool IsSuccess =>
        string.Equals(Status, "SUCCESS", StringComparison.OrdinalIgnoreCase)
        && string.IsNullOrEmpty(Error);
}

/// <summary>
/// Body for <c>listCompetitions</c>.
/// </summary>
public sealed class ListCompetitionsRequest
{
    /// <summary>
    /// Must be supplied even when nothing is to be narrowed; an empty MarketFilter is accepted.
    /// </summary>
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>
/// Body for <c>listCountries</c>.
/// </summary>
public sealed class ListCountriesRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>
/// Body for <c>listCurrencyRates</c>.
/// </summary>
public sealed class ListCurrencyRatesRequest
{
    /// <summary>
    /// Required, so the request cannot be built without naming the base currency.
    /// </summary>
    [JsonPropertyName("fromCurrency")]
    public required string FromCurrency { get; init; }
}

/// <summary>
/// Body for <c>listEvents</c>.
/// </summary>
public sealed class ListEventsRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>
/// Body for <c>listEventTypes</c>.
/// </summary>
public sealed class ListEventTypesRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>
/// Body for <c>listMarketBook</c>.
/// </summary>
public sealed class ListMarketBookRequest
{
    /// <summary>
    /// Required, but an empty list still satisfies the compiler.
    /// </summary>
    [JsonPropertyName("marketIds")]
    public required List<string> MarketIds { get; init; }

    /// <summary>
    /// Its PriceData list selects the price depth wanted in Runner.Ex.
    /// </summary>
    [JsonPropertyName("priceProjection")]
    public PriceProjection? PriceProjection { get; init; }

    /// <summary>
    /// Takes an OrderProjection value (ALL or EXECUTABLE). Runner.Orders is described as filled
    /// only when this is used.
    /// </summary>
    [JsonPropertyName("orderProjection")]
    public string? OrderProjection { get; init; }
}

/// <summary>
/// Body for <c>listMarketCatalogue</c>.
/// </summary>
public sealed class ListMarketCatalogueRequest
{
    /// <summary>
    /// The compiler demands an object but not that it narrows anything; an empty MarketFilter
    /// satisfies it.
    /// </summary>
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }

    /// <summary>
    /// Takes MarketProjection constants, each naming a MarketCatalogue block such as Event or
    /// Description.
    /// </summary>
    [JsonPropertyName("marketProjection")]
    public List<string>? MarketProjection { get; init; }

    /// <summary>
    /// Takes a MarketSort value such as FIRST_TO_START.
    /// </summary>
    [JsonPropertyName("sort")]
    public string? Sort { get; init; }

    /// <summary>
    /// Not nullable, so leaving it unset holds 0 rather than null, and default serializer options
    /// write that 0.
    /// </summary>
    [JsonPropertyName("maxResults")]
    public int MaxResults { get; init; }
}

/// <summary>
/// Live market snapshot from <c>listMarketBook</c>.
/// </summary>
public sealed class MarketBook
{
    /// <summary>
    /// Market identifier.
    /// </summary>
    public string? MarketId { get; set; }

    /// <summary>
    /// True when prices are delayed.
    /// </summary>
    public bool IsMarketDataDelayed { get; set; }

    /// <summary>
    /// Current market status.
    /// </summary>
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairMarketStatus>))]
    public BetfairMarketStatus? Status { get; set; }

    /// <summary>
    /// Bet delay in seconds.
    /// </summary>
    public int BetDelay { get; set; }

    /// <summary>
    /// True when the market is inplay.
    /// </summary>
    public bool Inplay { get; set; }

    /// <summary>
    /// True when the market is complete.
    /// </summary>
    public bool Complete { get; set; }

    /// <summary>
    /// Number of active runners.
    /// </summary>
    public int NumberOfActiveRunners { get; set; }

    /// <summary>
    /// Time of last matched trade.
    /// </summary>
    public DateTimeOffset? LastMatchTime { get; set; }

    /// <summary>
    /// Total matched volume on the market.
    /// </summary>
    public decimal TotalMatched { get; set; }

    /// <summary>
    /// Market version.
    /// </summary>
    public long Version { get; set; }

    /// <summary>
    /// Runner prices and order summaries.
    /// </summary>
    public List<Runner>? Runners { get; set; }
}

/// <summary>
/// Market metadata from <c>listMarketCatalogue</c>.
/// </summary>
public sealed class MarketCatalogue
{
    /// <summary>
    /// Market identifier.
    /// </summary>
    public string? MarketId { get; set; }

    /// <summary>
    /// Market name.
    /// </summary>
    public string? MarketName { get; set; }

    /// <summary>
    /// Market start time.
    /// </summary>
    public DateTimeOffset? MarketStartTime { get; set; }

    /// <summary>
    /// Market description block.
    /// </summary>
    public MarketDescription? Description { get; set; }

    /// <summary>
    /// Total matched on the market.
    /// </summary>
    public decimal TotalMatched { get; set; }

    /// <summary>
    /// Runner list.
    /// </summary>
    public List<RunnerCatalog>? Runners { get; set; }

    /// <summary>
    /// Event type for the market.
    /// </summary>
    public EventType? EventType { get; set; }

    /// <summary>
    /// Competition for the market.
    /// </summary>
    public Competition? Competition { get; set; }

    /// <summary>
    /// Event for the market.
    /// </summary>
    public Event? Event { get; set; }
}

/// <summary>
/// Descriptive metadata for a market.
/// </summary>
public sealed class MarketDescription
{
    /// <summary>
    /// Market type code (e.g. WIN, MATCH_ODDS).
    /// </summary>
    public string? MarketType { get; set; }

    /// <summary>
    /// ODDS | LINE | RANGE | ASIAN_HANDICAP_DOUBLE_LINE | ASIAN_HANDICAP_SINGLE_LINE.
    /// </summary>
    public string? BettingType { get; set; }

    /// <summary>
    /// True when the market can turn inplay.
    /// </summary>
    public bool TurnInPlayEnabled { get; set; }

    /// <summary>
    /// True when bets persist across suspension.
    /// </summary>
    public bool PersistenceEnabled { get; set; }

    /// <summary>
    /// True for Betfair Starting Price markets.
    /// </summary>
    public bool BspMarket { get; set; }

    /// <summary>
    /// Scheduled market time.
    /// </summary>
    public DateTimeOffset? MarketTime { get; set; }

    /// <summary>
    /// Suspend time.
    /// </summary>
    public DateTimeOffset? SuspendTime { get; set; }
}

/// <summary>
/// Filter criteria for catalogue and book queries.
/// </summary>
public sealed class MarketFilter
{
    /// <summary>
    /// Every member is nullable and settable, so a bare new MarketFilter() is a valid value. By
    /// default System.Text.Json writes unset members as JSON null.
    /// </summary>
    [JsonPropertyName("textQuery")]
    public string? TextQuery { get; set; }

    /// <summary>
    /// Ids are strings, matching EventType.Id.
    /// </summary>
    [JsonPropertyName("eventTypeIds")]
    public List<string>? EventTypeIds { get; set; }

    [JsonPropertyName("competitionIds")]
    public List<string>? CompetitionIds { get; set; }

    [JsonPropertyName("eventIds")]
    public List<string>? EventIds { get; set; }

    [JsonPropertyName("marketIds")]
    public List<string>? MarketIds { get; set; }

    /// <summary>
    /// bool? keeps unset apart from an explicit false; the same holds for TurnInPlayEnabled.
    /// </summary>
    [JsonPropertyName("inPlayOnly")]
    public bool? InPlayOnly { get; set; }

    [JsonPropertyName("turnInPlayEnabled")]
    public bool? TurnInPlayEnabled { get; set; }

    /// <summary>
    /// Codes from the set listed on MarketDescription.BettingType, e.g. ODDS or LINE.
    /// </summary>
    [JsonPropertyName("marketBettingTypes")]
    public List<string>? MarketBettingTypes { get; set; }

    [JsonPropertyName("marketCountries")]
    public List<string>? MarketCountries { get; set; }

    /// <summary>
    /// Codes as in MarketDescription.MarketType, e.g. WIN or MATCH_ODDS.
    /// </summary>
    [JsonPropertyName("marketTypeCodes")]
    public List<string>? MarketTypeCodes { get; set; }

    /// <summary>
    /// See TimeRange for how the offset is written.
    /// </summary>
    [JsonPropertyName("marketStartTime")]
    public TimeRange? MarketStartTime { get; set; }
}

/// <summary>
/// Projection for runner price depth.
/// </summary>
public sealed class PriceProjection
{
    /// <summary>
    /// Required; values come from the PriceData constants, e.g. EX_BEST_OFFERS. Inside this class
    /// the simple name PriceData means this property, so the constants class must be qualified as
    /// Betfair.Net.Api.PriceData.
    /// </summary>
    [JsonPropertyName("priceData")]
    public required List<string> PriceData { get; init; }

    /// <summary>
    /// Nullable so that unset differs from false.
    /// </summary>
    [JsonPropertyName("virtualise")]
    public bool? Virtualise { get; init; }
}

/// <summary>
/// Price and available volume at a level.
/// </summary>
public sealed class PriceSize
{
    /// <summary>
    /// Decimal odds.
    /// </summary>
    public decimal Price { get; set; }

    /// <summary>
    /// Stake volume available or traded at this price.
    /// </summary>
    public decimal Size { get; set; }
}

/// <summary>
/// Runner state in a <see cref="MarketBook"/>.
/// </summary>
public sealed class Runner
{
    /// <summary>
    /// Betfair selection id.
    /// </summary>
    public long SelectionId { get; set; }

    /// <summary>
    /// Handicap for handicap markets.
    /// </summary>
    public decimal Handicap { get; set; }

    /// <summary>
    /// Runner status.
    /// </summary>
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairRunnerStatus>))]
    public BetfairRunnerStatus? Status { get; set; }

    /// <summary>
    /// Last traded price, if any.
    /// </summary>
    public decimal? LastPriceTraded { get; set; }

    /// <summary>
    /// Total matched volume on this runner.
    /// </summary>
    public decimal TotalMatched { get; set; }

    /// <summary>
    /// Best available back/lay and traded volume.
    /// </summary>
    public ExchangePrices? Ex { get; set; }

    /// <summary>
    /// Current orders (when <c>orderProjection</c> is used).
    /// </summary>
    public List<BookOrder>? Orders { get; set; }
}

/// <summary>
/// Runner metadata in a <see cref="MarketCatalogue"/>.
/// </summary>
public sealed class RunnerCatalog
{
    /// <summary>
    /// Betfair selection id.
    /// </summary>
    public long SelectionId { get; set; }

    /// <summary>
    /// Display name.
    /// </summary>
    public string? RunnerName { get; set; }

    /// <summary>
    /// Handicap value.
    /// </summary>
    public decimal Handicap { get; set; }

    /// <summary>
    /// Sort order shown on the exchange.
    /// </summary>
    public int SortPriority { get; set; }
}

/// <summary>
/// One entry from <c>GetSubscriptionHistoryUsingHttps</c>.
/// </summary>
public sealed class SubscriptionHistoryItem
{
    /// <summary>
    /// Subscription token.
    /// </summary>
    public string? SubscriptionToken { get; set; }

    /// <summary>
    /// Expiry time.
    /// </summary>
    public DateTimeOffset? ExpiryDateTime { get; set; }

    /// <summary>
    /// Time the subscription expired.
    /// </summary>
    public DateTimeOffset? ExpiredDateTime { get; set; }

    /// <summary>
    /// Creation time.
    /// </summary>
    public DateTimeOffset? CreatedDateTime { get; set; }

    /// <summary>
    /// Activation time.
    /// </summary>
    public DateTimeOffset? ActivationDateTime { get; set; }

    /// <summary>
    /// Cancellation time.
    /// </summary>
    public DateTimeOffset? CancellationDateTime { get; set; }

    /// <summary>
    /// Current status (e.g. ACTIVE, CANCELLED).
    /// </summary>
    public string? SubscriptionStatus { get; set; }

    /// <summary>
    /// Client application reference.
    /// </summary>
    public string? ClientReference { get; set; }
}

/// <summary>
/// Request body for <c>GetSubscriptionHistoryUsingHttps</c>.
/// </summary>
public sealed class SubscriptionHistoryRequest
{
    /// <summary>
    /// JsonPropertyName fixes these wire keys whatever naming policy the serializer options use.
    /// </summary>
    [JsonPropertyName("vendorClientId")]
    public required string VendorClientId { get; init; }

    [JsonPropertyName("applicationKey")]
    public required string ApplicationKey { get; init; }
}

/// <summary>
/// Body for <c>GetSubscriptionExpiryUsingHttps</c> or
/// <c>RemoveSubscriptionTokenUsingHttps</c>.
/// </summary>
public sealed class SubscriptionTokenRequest
{
    /// <summary>
    /// The token as it appears in SubscriptionHistoryItem.SubscriptionToken.
    /// </summary>
    [JsonPropertyName("subscriptionToken")]
    public required string SubscriptionToken { get; init; }
}

/// <summary>
/// Time range (ISO 8601 UTC).
/// </summary>
public sealed class TimeRange
{
    /// <summary>
    /// DateTimeOffset is written with the offset it carries. To match the UTC noted above, build
    /// values with a zero offset, e.g. from DateTimeOffset.UtcNow.
    /// </summary>
    [JsonPropertyName("from")]
    public DateTimeOffset? From { get; set; }

    /// <summary>
    /// Either bound may be null; with default System.Text.Json options a null bound is written as
    /// JSON null.
    /// </summary>
    [JsonPropertyName("to")]
    public DateTimeOffset? To { get; set; }
}
