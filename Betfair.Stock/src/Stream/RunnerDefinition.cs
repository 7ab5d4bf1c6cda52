/*
 * Carries per-runner definition fields, with Status deserialised through LooseEnumConverter and
 * each field nullable or defaulted when absent.
 */
using Betfair.Net.Api.Enums;
using GalmeLia.Net.Json;
using System.Text.Json.Serialization;

namespace Betfair.Stock.Stream;

/// <summary>Runner static data carried by <c>marketDefinition.runners</c>.</summary>
public sealed class RunnerDefinition
{
    public long Id { get; set; }

    [JsonConverter(typeof(LooseEnumConverter<BetfairRunnerStatus>))]
    public BetfairRunnerStatus? Status { get; set; }

    public int? SortPriority { get; set; }

    public decimal? Hc { get; set; }
}
