/*
 * Extends the base stock order with sport id and name, set only at initialization.
 */
using GalmeLia.Stock.Orders;

namespace SyvoBex.Stock.Account;

public sealed class BetDexOrder : StockOrder
{
    public string SportId { get; init; }

    public string SportName { get; init; }
}
