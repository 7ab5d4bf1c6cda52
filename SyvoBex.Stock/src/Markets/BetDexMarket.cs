using GalmeLia.Stock.Markets;

namespace SyvoBex.Stock.Markets;

/// <summary>
/// A BetDex market. A wrapper seat: the shared G's empty, which is the point
/// — there is no device room&#39;s shape in a trading platform, and the
/// event carries what identification there is.
/// </summary>
public sealed class BetDexMarket(BetDexEvent stockEvent) : StockMarket(stockEvent)
{
}
