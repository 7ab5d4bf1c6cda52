using System;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// The complementary side of a binary market's realized state: the same
/// event seen from the opposite outcome, at the complementary price pair.
/// Flipping the side is folding the inverse bet.
/// </summary>
public static class Complementary
{
    /// <summary>A complementary pair exists only for prices above 1; at or under 1 the opposite position is no position.</summary>
    public static bool CanFlip(decimal price) { return price > 1m; }

    /// <summary>
    /// Lay becomes Back and every other side becomes Lay.
    /// </summary>
    public static StockSide Flip(StockSide side) { return side == StockSide.Lay ? StockSide.Back : StockSide.Lay; }

    /// <summary>The complementary line, rounded to six decimals.</summary>
    public static decimal FlipPrice(decimal price) { return Math.Round(price / (price - 1m), 6);}

    /// <summary>The same stake at the complementary side's own odds.</summary>
    public static decimal FlipSize(decimal size, decimal price) { return size * (price - 1m); }

    /// <summary>
    /// Callers check CanFlip first, since price 1 divides by zero. For example, Back 10 at 3
    /// becomes Lay 20 at 1.5, and the fee is carried over unscaled.
    /// </summary>
    public static StockPositionLeg Flip(StockPositionLeg leg)
    {
        return new StockPositionLeg
        {
            Side = Flip(leg.Side),
            Price = FlipPrice(leg.Price),
            Size = FlipSize(leg.Size, leg.Price),
            Fee = leg.Fee,
        };
    }
}
