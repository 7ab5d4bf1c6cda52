/*
 * Extends the base stock trade with an optional decimal profit or loss plus sport id and name.
 */
using GalmeLia.Stock.Account;

namespace SyvoBex.Stock.Account;

public sealed class BetDexTrade : StockTrade
{
    public decimal? ProfitLoss { get; init; }

    public string SportId { get; init; }

    public string SportName { get; init; }
}
