/*
 * Declares the Betfair event type, a StockEvent that adds no members.
 */
using GalmeLia.Stock.Markets;

namespace Betfair.Stock.Market
{
    public sealed class BetfairEvent : StockEvent
    {
    }
}
