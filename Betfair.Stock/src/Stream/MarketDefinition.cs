/*
 * Holds market-level definition fields. ToUpdate reads only Status, InPlay and BetDelay, mapping
 * Status through BetfairMarketStates.
 */
using Betfair.Net.Api.Enums;
using GalmeLia.Net.Json;
using System.Text.Json.Serialization;

namespace Betfair.Stock.Stream;

/// <summary>Market-level static data carried by <c>marketDefinition</c>.
/// Carried on a <see cref="MarketChange"/>.</summary>
public sealed class MarketDefinition
{
    /// <summary>
    /// Nullable, so ToUpdate leaves State null when no status arrives.
    /// </summary>
    [JsonConverter(typeof(LooseEnumConverter<BetfairMarketStatus>))]
    public BetfairMarketStatus? Status { get; set; }

    public bool? InPlay { get; set; }

    public int? BetDelay { get; set; }

    public string? MarketType { get; set; }

    public string? EventId { get; set; }

    public string? EventTypeId { get; set; }

    public List<RunnerDefinition>? Runners { get; set; }
}
