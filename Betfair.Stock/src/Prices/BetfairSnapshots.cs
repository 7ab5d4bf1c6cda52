/*
 * Flattens a MarketBook into a single snapshot StockPriceUpdate. Each runner's back and lay rungs
 * become StockPriceLevel entries, keyed by a runner id from BetfairOrderMap. Status, in-play flag
 * and bet delay are copied from the book. Unlike ToUpdate, sizes are copied as given, with no
 * currency rate applied.
 */
using Betfair.Net.Api;
using Betfair.Stock.Market;
using Betfair.Stock.Orders;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Prices;

internal static class BetfairSnapshots
{
    /// <summary>
    /// Builds a neutral ladder snapshot from a market book.
    /// </summary>
    /// <param name="marketId">The market id.</param>
    /// <param name="book">The latest <see cref="MarketBook"/>.</param>
    /// <returns>The constructed <see cref="StockPriceUpdate"/>.</returns>
    public static StockPriceUpdate Snapshot(string marketId, MarketBook book)
    {
        var levels = new List<StockPriceLevel>();
        // A null runner list, null Ex, or null ladder side is replaced by an empty list, so a
        // sparse book gives fewer or no levels rather than throwing.
        foreach (var runner in book.Runners ?? new())
        {
            var runnerId = BetfairOrderMap.RunnerId(marketId, runner.SelectionId);
            foreach (var rung in runner.Ex?.AvailableToBack ?? new())
                levels.Add(new StockPriceLevel { RunnerId = runnerId, Side = StockSide.Back, Price = rung.Price, Size = rung.Size });
            foreach (var rung in runner.Ex?.AvailableToLay ?? new())
                levels.Add(new StockPriceLevel { RunnerId = runnerId, Side = StockSide.Lay, Price = rung.Price, Size = rung.Size });
        }
        // ReceivedTime is the local clock in Unix milliseconds when the snapshot is built, and
        // IsSnapshot is always true here.
        return new StockPriceUpdate
        {
            MarketId = marketId,
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            IsSnapshot = true,
            State = BetfairMarketStates.Of(book.Status),
            InPlay = book.Inplay,
            BetDelay = book.BetDelay,
            Levels = levels
        };
    }
}
