/*
 * Levels a discovery node can sit at: type, event or market.
 */
using GalmeLia.Stock;

namespace GalmeLia.Stock.Discovery;

public enum StockNodeLevel
{
    Type,
    Event,
    Market,
}
