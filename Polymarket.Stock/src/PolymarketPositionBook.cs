using System;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// The taker fee drag: fee = feeRate &#215; p &#215; (1 &#8722; p) &#215; |shares|,
/// with p the probability implied by the odds.
/// </summary>
public sealed class PolymarketPositionBook : StockPositionBook
{
    public decimal Rate { get; init; }   // the market's fee rate; 0 charges no fee.

    public override decimal Fee(decimal shares, decimal odds)
    {
        // Odds of 1 or less mean p of 1 or more, which carries no fee.
        if (Rate <= 0m || shares == 0m || odds <= 1m) return 0m;
        decimal p = 1m / odds;
        // Rate 0.02, odds 2, 100 shares: 100 × 0.02 × 0.5 × 0.5 = 0.5.
        return Math.Abs(shares) * Rate * p * (1m - p);
    }
}
