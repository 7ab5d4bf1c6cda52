/*
 * Describes a betting currency by its code, display symbol and minimum bet size.
 */
namespace GalmeLia.Engine;

public readonly record struct Currency(string Code, string Symbol, decimal MinBetSize)
{
    public static readonly Currency Polymarket = new("pUSD", "$", 1m);
}
