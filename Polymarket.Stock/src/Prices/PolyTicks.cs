using GalmeLia.Stock.Prices;

namespace Polymarket.Stock.Prices;

/// <summary>Prob grid math and the ladder derived from one market's tick size.</summary>
internal static class PolyTicks
{
    /// <summary>Rounds one prob onto the nearest tick; a non-positive tick leaves it unchanged.</summary>
    public static decimal OnTick(decimal prob, decimal tick)
    {
        if (tick <= 0m) return prob;
        // With tick 0.01, prob 0.237 gives 23.7, rounded to 24, so 0.24; a midpoint such as 0.235
        // also goes up to 0.24.
        return Math.Round(prob / tick, MidpointRounding.AwayFromZero) * tick;
    }

    /// <summary>Builds the market's ladder from every tick below one, each prob mapped through <see cref="Market.PolyOdds.FromProb"/>.</summary>
    public static StockLadder Ladder(string marketId, decimal tick)
    {
        var prices = new List<decimal>();
        // Starts at one tick and stops below one, so 0 and 1 are excluded; tick 0.01 yields 99
        // rungs, and unmappable probs become 0.
        for (var p = tick; p < decimal.One; p += tick) prices.Add(Market.PolyOdds.FromProb(p).GetValueOrDefault());
        return new StockLadder(marketId, prices);
    }
}
