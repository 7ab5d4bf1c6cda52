/*
 * Immutable account identity: both strings must be set at construction and cannot change
 * afterwards.
 */
namespace GalmeLia.Stock.Account;

public sealed class StockAccount
{
    public required string Address { get; init; }
    public required string Kind { get; init; }
}
