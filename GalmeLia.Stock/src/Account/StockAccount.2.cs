using GalmeLia.Stock;

namespace GalmeLia.Stock.Account;

/// Where an exchange holds balance.
public sealed class StockAccount
{
    /// <summary>
    /// Read together with Kind, which says how to interpret it.
    /// </summary>
    public required string Address { get; init; }

    /// What kind of address this is.
    public required string Kind { get; init; }
}
