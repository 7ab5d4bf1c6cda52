/*
 * Checks whether two StockBalance lists match on Available, Total and Currency, pair by pair.
 */
using GalmeLia.Stock.Account;

namespace Polymarket.Stock.Account;

// The two lists compare position for position, by value.
internal static class StockBalanceListExtensions
{
    public static bool SameBalances(this IReadOnlyList<StockBalance> a, IReadOnlyList<StockBalance> b)
    {
        // Counts are compared first because Zip stops at the shorter list; the same balances in
        // another order count as different, and currency comparison is case-sensitive.
        return a.Count == b.Count &&
               a.Zip(b).All(p => p.First.Available == p.Second.Available &&
                                 p.First.Total == p.Second.Total &&
                                 string.Equals(p.First.Currency, p.Second.Currency, StringComparison.Ordinal));
    }
}
