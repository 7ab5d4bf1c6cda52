namespace GalmeLia.Stock.Markets;

/// <summary>
/// One titled group of an event's markets, each row a market to choose.
/// </summary>
public sealed record StockMarketSection(string Title, IReadOnlyList<StockMarketRow> Rows);
