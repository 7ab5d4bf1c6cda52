using GalmeLia.Stock;

namespace GalmeLia.Stock.Account;

/// What an account holds in one currency, on one exchange, at the moment asked.
///
/// Available is what can be staked now. Total also includes what is locked.
public sealed class StockBalance
{
    public required string Currency { get; init; }

    /// <summary>
    /// Never more than Total for the same balance, since Total adds the locked part.
    /// </summary>
    public decimal Available { get; init; }

    public decimal Total { get; init; }
}
