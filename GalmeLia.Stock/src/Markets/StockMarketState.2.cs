/*
 * States a market can be in; Closed is first, so it is the default.
 */
namespace GalmeLia.Stock.Markets;

public enum StockMarketState
{
    Closed,

    Open,

    Suspended
}
