namespace Betfair.Stock.Orders;

/// <summary>
/// A page's labels and schedule for one Betfair market: the event and
/// market titles, sport and start, and each runner's selection id mapped to
/// its name.
/// </summary>
public sealed record BetfairMarketNames(
    string? Market,
    string? Event,
    string? SportId,
    string? SportName,
    DateTimeOffset? StartAt,
    IReadOnlyList<(long Id, string? Name)> Runners);
