/*
 * Defines request shapes for the market catalogue and market book calls, and the response objects
 * those calls return. Request classes pin their JSON names with JsonPropertyName and mark
 * mandatory members required, so an object initializer must set them. Response classes have no
 * attributes and rely on the serializer's own name matching. Responses nest: a MarketBook holds
 * Runners with ExchangePrices and BookOrders, and a MarketCatalogue holds a description,
 * RunnerCatalog entries and navigation objects.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Betfair.Net.Api;

/// <summary>Request carrying no parameters.</summary>
public sealed class EmptyRequest
{
}

/// <summary>Time range used in filters.</summary>
public sealed class TimeRange
{
    /// <summary>
    /// Both ends are nullable, so a range can be left open on either side instead of forcing a
    /// time.
    /// </summary>
    [JsonPropertyName("from")]
    public DateTimeOffset? From { get; set; }

    [JsonPropertyName("to")]
    public DateTimeOffset? To { get; set; }
}

/// <summary>Market filter used by navigation and catalogue requests.</summary>
public sealed class MarketFilter
{
    /// <summary>
    /// Every member is nullable, so a new MarketFilter can be built with nothing set. The
    /// navigation requests such as ListEventTypesRequest reuse this same type.
    /// </summary>
    [JsonPropertyName("textQuery")]
    public string? TextQuery { get; set; }

    [JsonPropertyName("eventTypeIds")]
    public List<string>? EventTypeIds { get; set; }

    [JsonPropertyName("competitionIds")]
    public List<string>? CompetitionIds { get; set; }

    [JsonPropertyName("eventIds")]
    public List<string>? EventIds { get; set; }

    [JsonPropertyName("marketIds")]
    public List<string>? MarketIds { get; set; }

    [JsonPropertyName("inPlayOnly")]
    public bool? InPlayOnly { get; set; }

    [JsonPropertyName("turnInPlayEnabled")]
    public bool? TurnInPlayEnabled { get; set; }

    [JsonPropertyName("marketBettingTypes")]
    public List<string>? MarketBettingTypes { get; set; }

    [JsonPropertyName("marketCountries")]
    public List<string>? MarketCountries { get; set; }

    [JsonPropertyName("marketTypeCodes")]
    public List<string>? MarketTypeCodes { get; set; }

    [JsonPropertyName("marketStartTime")]
    public TimeRange? MarketStartTime { get; set; }
}

/// <summary>Price projection for listMarketBook.</summary>
public sealed class PriceProjection
{
    /// <summary>
    /// Required, so a PriceProjection cannot be built without this list, though the list itself may
    /// still be empty; entries are the PriceData constants.
    /// </summary>
    [JsonPropertyName("priceData")]
    public required List<string> PriceData { get; init; }

    [JsonPropertyName("virtualise")]
    public bool? Virtualise { get; init; }
}

/// <summary>Request for listMarketBook.</summary>
public sealed class ListMarketBookRequest
{
    /// <summary>
    /// The only required member here; PriceProjection and OrderProjection stay null when not set,
    /// and the latter takes an OrderProjection constant.
    /// </summary>
    [JsonPropertyName("marketIds")]
    public required List<string> MarketIds { get; init; }

    [JsonPropertyName("priceProjection")]
    public PriceProjection? PriceProjection { get; init; }

    [JsonPropertyName("orderProjection")]
    public string? OrderProjection { get; init; }
}

/// <summary>Request for listMarketCatalogue.</summary>
public sealed class ListMarketCatalogueRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }

    /// <summary>
    /// Takes MarketProjection constants, while Sort below takes a MarketSort constant such as
    /// FIRST_TO_START.
    /// </summary>
    [JsonPropertyName("marketProjection")]
    public List<string>? MarketProjection { get; init; }

    [JsonPropertyName("sort")]
    public string? Sort { get; init; }

    /// <summary>
    /// A plain int, so a request that never sets MaxResults holds 0 rather than null.
    /// </summary>
    [JsonPropertyName("maxResults")]
    public int MaxResults { get; init; }
}

/// <summary>Market book (prices and runners).</summary>
public sealed class MarketBook
{
    public string? MarketId { get; set; }

    public bool IsMarketDataDelayed { get; set; }

    public string? Status { get; set; }

    public int BetDelay { get; set; }

    public bool Inplay { get; set; }

    public bool Complete { get; set; }

    public int NumberOfActiveRunners { get; set; }

    public DateTimeOffset? LastMatchTime { get; set; }

    /// <summary>
    /// Money amounts use decimal rather than double, so digits stay exact: 0.1 + 0.2 gives exactly
    /// 0.3.
    /// </summary>
    public decimal TotalMatched { get; set; }

    public long Version { get; set; }

    public List<Runner>? Runners { get; set; }
}

/// <summary>Runner in a market book.</summary>
public sealed class Runner
{
    public long SelectionId { get; set; }

    public decimal Handicap { get; set; }

    public string? Status { get; set; }

    /// <summary>
    /// Nullable, unlike TotalMatched, so a reply without this value leaves it null instead of
    /// reading as a price of 0.
    /// </summary>
    public decimal? LastPriceTraded { get; set; }

    public decimal TotalMatched { get; set; }

    public ExchangePrices? Ex { get; set; }

    public List<BookOrder>? Orders { get; set; }
}

/// <summary>Exchange prices of a runner.</summary>
public sealed class ExchangePrices
{
    public List<PriceSize>? AvailableToBack { get; set; }

    public List<PriceSize>? AvailableToLay { get; set; }

    public List<PriceSize>? TradedVolume { get; set; }
}

/// <summary>Price and size pair.</summary>
public sealed class PriceSize
{
    public decimal Price { get; set; }

    public decimal Size { get; set; }
}

/// <summary>Order shown on a runner in a market book.</summary>
public sealed class BookOrder
{
    public string? BetId { get; set; }

    public string? Status { get; set; }

    public string? PersistenceType { get; set; }

    public string? Side { get; set; }

    public decimal Price { get; set; }

    public decimal Size { get; set; }

    public DateTimeOffset? PlacedDate { get; set; }

    public DateTimeOffset? MatchedDate { get; set; }

    /// <summary>
    /// The matched and remaining size fields are nullable, so a missing amount stays null and can
    /// be told apart from a real 0.
    /// </summary>
    public decimal? AvgPriceMatched { get; set; }

    public decimal? SizeMatched { get; set; }

    public decimal? SizeRemaining { get; set; }

    public decimal? SizeLapsed { get; set; }

    public decimal? SizeCancelled { get; set; }

    public decimal? SizeVoided { get; set; }
}

/// <summary>Market catalogue entry.</summary>
public sealed class MarketCatalogue
{
    public string? MarketId { get; set; }

    public string? MarketName { get; set; }

    public DateTimeOffset? MarketStartTime { get; set; }

    /// <summary>
    /// Description, EventType, Competition and Event stay null when the reply leaves them out;
    /// MarketProjection constants such as EVENT name these parts.
    /// </summary>
    public MarketDescription? Description { get; set; }

    public decimal TotalMatched { get; set; }

    /// <summary>
    /// Uses RunnerCatalog, not Runner: catalogue runners carry name and sort priority, while book
    /// runners carry prices and orders.
    /// </summary>
    public List<RunnerCatalog>? Runners { get; set; }

    public EventType? EventType { get; set; }

    public Competition? Competition { get; set; }

    public Event? Event { get; set; }
}

/// <summary>Market description of a catalogue entry.</summary>
public sealed class MarketDescription
{
    public string? MarketType { get; set; }

    public string? BettingType { get; set; }

    public bool TurnInPlayEnabled { get; set; }

    public bool PersistenceEnabled { get; set; }

    public bool BspMarket { get; set; }

    public DateTimeOffset? MarketTime { get; set; }

    public DateTimeOffset? SuspendTime { get; set; }
}

/// <summary>Runner of a catalogue entry.</summary>
public sealed class RunnerCatalog
{
    public long SelectionId { get; set; }

    public string? RunnerName { get; set; }

    public decimal Handicap { get; set; }

    public int SortPriority { get; set; }
}
