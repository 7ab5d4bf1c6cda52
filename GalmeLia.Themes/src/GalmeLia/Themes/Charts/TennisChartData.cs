using System.Collections.Generic;

namespace GalmeLia.Themes.Charts;

/// <summary>The market-data stream for one selection, in the shape the chart consumes.
/// <param name="Fills">This selection's own trades during the run, with the side each one rested and filled.</param></summary>
public sealed record TennisChartData(
    IReadOnlyList<TennisTick> Ticks,
    IReadOnlyList<TennisChartTrade> Trades,
    IReadOnlyList<TennisChartScore> Scores,
    long? Kickoff,
    long From,
    long To,
    string? Favourite,
    string? HomeName,
    string? AwayName,
    IReadOnlyList<TennisFair>? Fair,
    IReadOnlyList<TennisChartFill>? Fills = null,
    IReadOnlyList<TennisChartOrder>? Orders = null);
