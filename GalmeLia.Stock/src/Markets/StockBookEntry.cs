namespace GalmeLia.Stock.Markets;

/// <summary>
/// Prices a stored book entry holds while its market is closed: 1.0, at which nothing can match.
/// </summary>
public static class StockBookEntry
{
    public const decimal MarketClosedBackPrice = 1m;
    public const decimal MarketClosedLayPrice = 1m;
}
