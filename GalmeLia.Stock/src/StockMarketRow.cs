using GalmeLia.Stock.Markets;

namespace GalmeLia.Stock;

/// <summary>
/// Represents key information about stocks on a market.
/// </summary>
/// <param name="Title">The title of the market segment.</param>
/// <param name="Market">The related market.</param>
/// <param name="Volume">The volume of the stock.</param>
public sealed record StockMarketRow(string Title, StockMarket Market, decimal Volume = 0);
