namespace Betfair.Stock.Prices;

/// <summary>Betfair price ladder: the set of allowed decimal prices 1.01–1000.</summary>
public static class BetfairTicks
{
    /// <summary>
    /// Built once at type load; ascending, starting at 1.01 and ending at exactly 1000, so callers
    /// can binary-search it.
    /// </summary>
    public static IReadOnlyList<decimal> All { get; } = Build();

    private static decimal[] Build()
    {
        var ticks = new List<decimal>(350);

        var tick = 1.01m;
        foreach (var (upper, step) in Bands)
        {
            // The running tick carries over between bands, so each band starts where the previous
            // one stopped.
            while (tick < upper)
            {
                ticks.Add(tick);
                tick += step;
            }
        }

        // The loop stops below each upper bound, so the final price is appended by hand.
        ticks.Add(1000m);

        return [.. ticks];
    }

    // Betfair's price increments: 0.01 up to 2, rising to 10 between 100 and 1000.
    private static readonly (decimal Upper, decimal Step)[] Bands =
    [
        (2m, 0.01m),
        (3m, 0.02m),
        (4m, 0.05m),
        (6m, 0.1m),
        (10m, 0.2m),
        (20m, 0.5m),
        (30m, 1m),
        (50m, 2m),
        (100m, 5m),
        (1000m, 10m),
    ];
}
