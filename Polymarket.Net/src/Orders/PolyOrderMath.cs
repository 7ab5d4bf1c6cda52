/*
 * Converts a share size and a price into six-decimal base-unit maker and taker amounts.
 */
using System;
using System.Numerics;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Orders;

internal static class PolyOrderMath
{
    private const decimal BaseUnit = 1_000_000m;

    internal static (string MakerAmount, string TakerAmount) Amounts(PolySide side, decimal sizeShares, decimal priceProb)
    {
        // For a buy, the maker pays the value and receives shares. For example, 10 shares at 0.55
        // on a buy gives maker 5500000 and taker 10000000.
        decimal value = sizeShares * priceProb;
        return side == PolySide.Buy
            ? (BaseUnits(value), BaseUnits(sizeShares))
            : (BaseUnits(sizeShares), BaseUnits(value));
    }

    /// <summary>
    /// Rounds midpoints away from zero, so 0.0000005 becomes 1 base unit.
    /// </summary>
    private static string BaseUnits(decimal value) => new BigInteger(Math.Round(value * BaseUnit, MidpointRounding.AwayFromZero)).ToString();
}
