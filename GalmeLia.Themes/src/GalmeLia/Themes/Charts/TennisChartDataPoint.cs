/*
 * Immutable value records for tennis chart data, each stamped with a long Time: score snapshots,
 * trades, fair-probability points and back/lay ticks.
 */
namespace GalmeLia.Themes.Charts;

#region Public Types

/// <summary>
/// Every field but Time is nullable, so a snapshot can omit any part of the score.
/// </summary>
public readonly record struct TennisChartScore(
    long Time,
    string?
    Phase,
    int?
    Set,
    int?
    HomeSets,
    int?
    AwaySets,
    int?
    HomeGames,
    int?
    AwayGames,
    string?
    HomePoints,
    string?
    AwayPoints,
    string?
    Serve);

public readonly record struct TennisChartTrade(long Time, double Price, double Size, bool IsBack);
public readonly record struct TennisFair(long Time, double Probability, double IfFavourite, double IfOther);
/// <summary>
/// Either price side may be null on its own.
/// </summary>
public readonly record struct TennisTick(long Time, double? Back, double? Lay);

#endregion
