/*
 * Turns a probability strictly between 0 and 1 into decimal odds, else null.
 */
namespace Polymarket.Stock.Market;

internal static class PolyOdds
{
    public static decimal? FromProb(decimal prob) => prob is <= 0 or >= 1 ? null : Math.Round(1 / prob, 6);
}
