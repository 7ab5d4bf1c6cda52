namespace Betfair.Stock.Orders;

/// <summary>
/// Names and event coordinates of a market: its name, its event, its sport,
/// its start and the names of its runners.
/// </summary>
public sealed record BetfairMarketNames(
    string? Market,
    string? Event,
    string? SportId,
    string? SportName,
    DateTimeOffset? StartAt,
    IReadOnlyList<(long SelectionId, string Name)> Runners);
