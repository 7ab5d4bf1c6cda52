/*
 * Defines the navigation and currency-rate requests and their results. Each of the four list
 * requests wraps one required MarketFilter, so a filter built for a catalogue request can be
 * reused to count event types, competitions, events or countries. Each result pairs an item with a
 * MarketCount. EventType, Competition and Event here are the same types that MarketCatalogue
 * nests.
 */
using System.Text.Json.Serialization;

namespace Betfair.Net.Api;

/// <summary>Request for listEventTypes (navigation).</summary>
public sealed class ListEventTypesRequest
{
    /// <summary>
    /// Required, so the filter object must be set, though all of its members may stay null.
    /// </summary>
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>Request for listCompetitions (navigation).</summary>
public sealed class ListCompetitionsRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>Request for listEvents (navigation).</summary>
public sealed class ListEventsRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>Request for listCountries (navigation).</summary>
public sealed class ListCountriesRequest
{
    [JsonPropertyName("filter")]
    public required MarketFilter Filter { get; init; }
}

/// <summary>Request for listCurrencyRates (account).</summary>
public sealed class ListCurrencyRatesRequest
{
    /// <summary>
    /// The only request here without a filter; its results are CurrencyRate entries, each pairing a
    /// currency code with a decimal Rate.
    /// </summary>
    [JsonPropertyName("fromCurrency")]
    public required string FromCurrency { get; init; }
}

/// <summary>Result of listEventTypes.</summary>
public sealed class EventTypeResult
{
    public EventType? EventType { get; set; }

    public int MarketCount { get; set; }
}

/// <summary>Result of listCompetitions.</summary>
public sealed class CompetitionResult
{
    public Competition? Competition { get; set; }

    public int MarketCount { get; set; }

    public string? CompetitionRegion { get; set; }
}

/// <summary>Result of listEvents.</summary>
public sealed class EventResult
{
    public Event? Event { get; set; }

    public int MarketCount { get; set; }
}

/// <summary>Result of listCountries.</summary>
public sealed class CountryCodeResult
{
    public string? CountryCode { get; set; }

    public int MarketCount { get; set; }
}

/// <summary>Currency rate (account).</summary>
public sealed class CurrencyRate
{
    public string? CurrencyCode { get; set; }

    public decimal Rate { get; set; }
}

/// <summary>Event type (navigation).</summary>
public sealed class EventType
{
    public string? Id { get; set; }

    public string? Name { get; set; }
}

/// <summary>Competition (navigation).</summary>
public sealed class Competition
{
    public string? Id { get; set; }

    public string? Name { get; set; }
}

/// <summary>Event (navigation).</summary>
public sealed class Event
{
    public string? Id { get; set; }

    public string? Name { get; set; }

    public string? CountryCode { get; set; }

    public string? Timezone { get; set; }

    public string? Venue { get; set; }

    /// <summary>
    /// Written with its full namespace because this file imports only
    /// System.Text.Json.Serialization.
    /// </summary>
    public System.DateTimeOffset? OpenDate { get; set; }
}
