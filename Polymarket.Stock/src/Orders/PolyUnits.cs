namespace Polymarket.Stock.Orders;

/// <summary>
/// Position balances come back as an amount with 6 settlement decimals. One
/// conversion in one place.
/// </summary>
internal static class PolyUnits
{
    /// <summary>
    /// Example: "2500000" gives 2.5 shares. Unparseable or null text gives 0 rather than throwing.
    /// </summary>
    public static decimal ToShares(string baseUnits) =>
        decimal.TryParse(baseUnits, out var v) ? v / 1_000_000m : 0m;
}
