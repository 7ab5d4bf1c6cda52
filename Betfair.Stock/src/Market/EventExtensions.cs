/*
 * Converts an API Event into a BetfairEvent for the given sport. The event id is reused as the
 * GameId, and OpenDate becomes Unix milliseconds, or null when absent.
 */
using GalmeLia.Stock.Markets;
using Betfair.Net.Api;

namespace Betfair.Stock.Market
{
    internal static class EventExtensions
    {
        public static BetfairEvent ToStockEvent(this Event e, string sportId)
        {
            return new BetfairEvent
            {
                Id = e.Id,
                Name = e.Name,
                SportId = sportId,
                StartAt = e.OpenDate is { } openDate ? openDate.ToUnixTimeMilliseconds() : null,
                GameId = e.Id
            };
        }
    }
}
