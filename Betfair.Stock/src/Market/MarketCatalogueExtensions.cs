/*
 * Turns a market catalogue entry, and optionally its market book, into either an information
 * record or a live BetfairMarket. Each catalogue runner becomes a BetfairRunner attached to that
 * market.
 */
using GalmeLia.Stock.Orders;
using Betfair.Net.Api;
using Betfair.Stock.Discovery;

namespace Betfair.Stock.Market
{
    internal static class MarketCatalogueExtensions
    {
        public static BetfairMarketInfo ToMarket(this MarketCatalogue m)
        {
            // The market name falls back to the market id when missing. Event and description
            // fields come through as null when their parent object is absent.
            return new BetfairMarketInfo(m.MarketId, m.MarketName ?? m.MarketId, m.Description?.MarketType, m.MarketStartTime, m.Event?.Id, m.Event?.Name, m.Event?.Venue, m.Event?.CountryCode, m.TotalMatched);
        }

        public static BetfairMarket ToStockMarket(this MarketCatalogue m, MarketBook book, BetfairEvent stockEvent)
        {
            BetfairMarket market = new BetfairMarket(stockEvent)
            {
                Id = m.MarketId,
                Name = m.MarketName,
                State = book == null ? GalmeLia.Stock.Markets.StockMarketState.Open : BetfairMarketStates.Of(book.Status),
                InPlay = book?.Inplay ?? false,
                BetDelay = book?.BetDelay
            };

            System.Collections.Generic.List<GalmeLia.Stock.Markets.StockRunner> runners = BuildRunners(m, market);

            // The market must be constructed first, because every runner is created with a
            // reference to it.
            market.AddRunners(runners);
            return market;
        }

        private static System.Collections.Generic.List<GalmeLia.Stock.Markets.StockRunner> BuildRunners(MarketCatalogue m, BetfairMarket market)
        {
            System.Collections.Generic.List<GalmeLia.Stock.Markets.StockRunner> runners = new System.Collections.Generic.List<GalmeLia.Stock.Markets.StockRunner>();
            // A catalogue with null Runners yields a market with no runners rather than failing.
            foreach (RunnerCatalog r in m.Runners ?? new System.Collections.Generic.List<RunnerCatalog>())
            {
                runners.Add(new BetfairRunner(market)
                {
                    Id = Betfair.Stock.Orders.BetfairOrderMap.RunnerId(m.MarketId, r.SelectionId),
                    Title = r.RunnerName,
                    SortPriority = r.SortPriority
                });
            }

            return runners;
        }
    }
}
