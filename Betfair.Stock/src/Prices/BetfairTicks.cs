/*
 * Builds the price ladder once, at type initialisation. Starting from 1.01, each band adds prices
 * at its spacing while below its upper bound, then the next band continues from there. Finally
 * 1000 is appended.
 */
using Betfair.Stock.Orders;

namespace Betfair.Stock.Prices;

/// <summary>Betfair's classic tick ladder; spacing widens through these bands.</summary>
public static class BetfairTicks
{
    private static readonly (decimal Upper, decimal Spacing)[] Bands =
    [
        (2, new decimal(0.01)), (3, new decimal(0.02)), (4, new decimal(0.05)), (6, new decimal(0.1)),
        (10, new decimal(0.2)), (20, new decimal(0.5)), (30, 1), (50, 2), (100, 5), (1000, 10)
    ];

    private static decimal[] Build()
    {
        var ticks = new List<decimal>(350);
        var price = new decimal(1.01);
        foreach (var (upper, spacing) in Bands)
        {
            // Decimal sums stay exact, so each band ends exactly on its bound: 1.01, 1.02 … 1.99,
            // then 2 moves to step 0.02.
            while (price < upper)
            {
                ticks.Add(price);
                price += spacing;
            }
        }
        // The last band stops after 990, so the top price is added here.
        ticks.Add(1000);
        return ticks.ToArray();
    }

    /// <summary>All valid prices, ascending: 1.01–1000 at the band spacings (350 ticks).</summary>
    public static IReadOnlyList<decimal> All { get; } = Build();
}
