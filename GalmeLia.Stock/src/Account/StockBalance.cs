namespace GalmeLia.Stock.Account;

/// One row of the portfolio header — a currency the account holds.
public sealed class StockBalance
{
    public required string Currency { get; init; }
    /// <summary>
    /// Available and Total are separate figures; both read zero when a feed leaves them unset.
    /// </summary>
    public decimal Available { get; init; }
    public decimal Total { get; init; }
}
