/*
 * Builds fixed sample data for one two-runner market: the market itself, one part-matched order, a
 * tick ladder of decimal odds and a depth snapshot for both runners. The market is built once, the
 * first time the class is used, and shared by every caller. Order, Ladder and Snapshot build new
 * objects on each call, and Order and Snapshot stamp them with the current UTC time in Unix
 * milliseconds. Snapshot reads the four static depth tables at the end of the class; they are
 * filled when the type is initialised, before any method can run.
 */
using System;
using System.Collections.Generic;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using StockStream = GalmeLia.Stock.Stream;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Models
{
    /// <summary>
    /// Login-free design-time data for a single binary market: the market with its two runners,
    /// one working order, the tick ladder and a full depth snapshot for both runners.
    /// </summary>
    public static class DesignSeed
    {
        /// <summary>
        /// Master off-switch for the design-time data.
        /// </summary>
        public static readonly bool Enabled = false;

        /// <summary>
        /// ConditionId is used as the Id of both the event and the market, and as MarketId and
        /// ladder key in the other builders; YesToken and NoToken are the runner Ids that orders
        /// and price levels point at.
        /// </summary>
        public const string ConditionId = "0x6bd56627aa21311850825edb27e53434a0e17a4f782be0086bc07f71eee00d0d";
        public const string YesToken = "350977769852917329387037893294763093471844346281449484439085576212613048126";
        public const string NoToken = "87073899845581463485186346288398658568334162612963837182986759797304993556208";
        private const string Question = "Putin out as President of Russia by December 31, 2026?";

        public static StockMarket Market { get; } = CreateMarket();
        private static StockMarket CreateMarket()
        {
            var ev = new StockEvent { Id = ConditionId, Name = Question };
            // The market gets the same Id and Name as its event and starts Opened and not in play.
            var market = new StockMarket(ev) { Id = ConditionId, Name = Question, State = StockMarketState.Opened, InPlay = false };
            // SortPriority 0 and 1 put Yes before No wherever runners are sorted by it.
            market.AddRunners(new StockRunner[]
            {
                new StockRunner(market) { Id = YesToken, Title = "Yes", SortPriority = 0 },
                new StockRunner(market) { Id = NoToken, Title = "No", SortPriority = 1 }
            });
            // The market already holds a reference to ev from its constructor; adding it to ev
            // links the event back to the market.
            ev.Add(market);
            return market;
        }

        /// <summary>Live BUY order of 500, 300 matched in 2 fills (trades 200@12.5 + 100@12.5), 200 remaining.</summary>
        public static StockStream.StockOrderUpdate Order()
        {
            // One timestamp is shared by PlacedAt and both trades, so all three carry the same
            // time. If you edit the sizes, keep SizeRemaining equal to Size minus the trade sizes:
            // 500 - (200 + 100) = 200.
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return new StockStream.StockOrderUpdate
            {
                OrderId = "design-1", MarketId = ConditionId, RunnerId = YesToken,
                Side = StockSide.BUY, Status = StockOrderStatus.Open, Price = 12.5m,
                Size = 500m, PlacedAt = now,
                SizeRemaining = 200m,
                Trades = new[]
                {
                    new StockStream.StockTradeUpdate { TradeId = "design-t1", Side = StockSide.BUY, Price = 12.5m, Size = 200m, MatchedAt = now },
                    new StockStream.StockTradeUpdate { TradeId = "design-t2", Side = StockSide.BUY, Price = 12.5m, Size = 100m, MatchedAt = now }
                }
            };
        }

        /// <summary>
        /// Tick grid of decimal odds 1/p for p = 0.01 … 0.99, rounded to 6 places.
        /// </summary>
        public static StockLadder Ladder()
        {
            var boundaries = new List<decimal>();
            // Decimal addition of 0.01 is exact, so the loop yields exactly 99 steps, 0.01 to
            // 0.99, with no drift. The boundaries fall from 100 (t = 0.01) to 1.010101 (t = 0.99);
            // for example, t = 0.03 gives 33.333333 and t = 0.08 gives 12.5, the order's price.
            for (decimal t = 0.01m; t < 1m; t += 0.01m)
                boundaries.Add(Math.Round(1m / t, 6));   // clean 1/(0.01k) quotient, single rounding
            return new StockLadder(ConditionId, boundaries);
        }

        /// <summary>
        /// Full depth snapshot for both runners.
        /// </summary>
        public static StockStream.StockPriceUpdate Snapshot()
        {
            // Levels are appended in this order: Yes BUY, Yes SELL, No BUY, No SELL. BUY takes the
            // Back tables and SELL takes the Lay tables.
            var list = new List<StockStream.StockPriceLevel>();
            Add(list, YesToken, StockSide.BUY, YesBack);
            Add(list, YesToken, StockSide.SELL, YesLay);
            Add(list, NoToken, StockSide.BUY, NoBack);
            Add(list, NoToken, StockSide.SELL, NoLay);
            return new StockStream.StockPriceUpdate
            {
                MarketId = ConditionId,
                ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                IsSnapshot = true,
                Levels = list
            };
        }

        /// <summary>
        /// Each tuple becomes one price level tagged with the given runner and side, in table
        /// order. An empty book adds nothing.
        /// </summary>
        private static void Add(List<StockStream.StockPriceLevel> sink, string token, StockSide side, (decimal P, decimal S)[] book)
        {
            foreach (var (price, size) in book)
                sink.Add(new StockStream.StockPriceLevel { RunnerId = token, Side = side, Price = price, Size = size });
        }

        /// <summary>
        /// Yes BUY depth, with prices falling from 100 (p = 0.01) to 12.5 (p = 0.08), each price
        /// written as 1/p rounded to 6 places.
        /// </summary>
        private static readonly (decimal P, decimal S)[] YesBack =
        {
            (100m, 3163537.16m), (50m, 103809.7m), (33.333333m, 45288.6m), (25m, 37523.03m), (20m, 89830.83m),
            (16.666667m, 398820.42m), (14.285714m, 339851m), (12.5m, 459128.86m)
        };
        /// <summary>
        /// Yes SELL depth, with prices rising from 1.010101 (p = 0.99) to 11.111111 (p = 0.09).
        /// </summary>
        private static readonly (decimal P, decimal S)[] YesLay =
        {
            (1.010101m, 224106.08m), (1.020408m, 17507.28m), (1.052632m, 20936.11m), (1.06383m, 9.39m), (1.098901m, 13531.11m),
            (1.111111m, 14550m), (1.123596m, 1818.18m), (1.136364m, 218.18m), (1.162791m, 13452.71m), (1.176471m, 1833.33m),
            (1.219512m, 7777.77m), (1.25m, 14450m), (1.298701m, 5217.39m), (1.333333m, 4900m), (1.388889m, 3571.42m),
            (1.428571m, 9866m), (1.470588m, 2500m), (1.492537m, 606.06m), (1.538462m, 17671.42m), (1.587302m, 1891.89m),
            (1.612903m, 7708.87m), (1.639344m, 384.61m), (1.666667m, 4750m), (1.694915m, 1463.41m), (1.724138m, 13398.75m),
            (1.785714m, 999.99m), (1.818182m, 10044.95m), (1.851852m, 2390.95m), (1.886792m, 2000m), (2m, 1989.63m),
            (2.040816m, 14183.06m), (2.083333m, 500m), (2.12766m, 2000m), (2.222222m, 8045.44m), (2.272727m, 3802.37m),
            (2.380952m, 5000m), (2.5m, 103812.18m), (2.564103m, 13000.01m), (2.631579m, 393m), (2.702703m, 687.5m),
            (2.777778m, 3499.81m), (2.941176m, 516.66m), (3.125m, 499.99m), (3.225806m, 1000m), (3.333333m, 1210.36m),
            (3.448276m, 200m), (3.571429m, 9694.96m), (3.703704m, 200m), (4.166667m, 10450m), (4.347826m, 900m),
            (4.545455m, 120m), (4.761905m, 2120m), (5m, 21257.29m), (5.263158m, 1152m), (5.555556m, 3285.6m),
            (5.882353m, 10073.87m), (6.25m, 10050.45m), (6.666667m, 5063m), (7.142857m, 29097.92m), (7.692308m, 11544.22m),
            (8.333333m, 32571.68m), (9.090909m, 110879.23m), (10m, 131577.86m), (11.111111m, 444853.44m)
        };
        /// <summary>
        /// Mirrors YesLay level for level: a Yes price 1/p pairs with a No price 1/(1 - p) at the
        /// same size. For example, Yes 1.020408 (p = 0.98) becomes No 50 (p = 0.02), both 17507.28.
        /// </summary>
        private static readonly (decimal P, decimal S)[] NoBack =
        {
            (100m, 224106.08m), (50m, 17507.28m), (20m, 20936.11m), (16.666667m, 9.39m), (11.111111m, 13531.11m),
            (10m, 14550m), (9.090909m, 1818.18m), (8.333333m, 218.18m), (7.142857m, 13452.71m), (6.666667m, 1833.33m),
            (5.555556m, 7777.77m), (5m, 14450m), (4.347826m, 5217.39m), (4m, 4900m), (3.571429m, 3571.42m),
            (3.333333m, 9866m), (3.125m, 2500m), (3.030303m, 606.06m), (2.857143m, 17671.42m), (2.702703m, 1891.89m),
            (2.631579m, 7708.87m), (2.564103m, 384.61m), (2.5m, 4750m), (2.439024m, 1463.41m), (2.380952m, 13398.75m),
            (2.272727m, 999.99m), (2.222222m, 10044.95m), (2.173913m, 2390.95m), (2.12766m, 2000m), (2m, 1989.63m),
            (1.960784m, 14183.06m), (1.923077m, 500m), (1.886792m, 2000m), (1.818182m, 8045.44m), (1.785714m, 3802.37m),
            (1.724138m, 5000m), (1.666667m, 103812.18m), (1.639344m, 13000.01m), (1.612903m, 393m), (1.587302m, 687.5m),
            (1.5625m, 3499.81m), (1.515152m, 516.66m), (1.470588m, 499.99m), (1.449275m, 1000m), (1.428571m, 1210.36m),
            (1.408451m, 200m), (1.388889m, 9694.96m), (1.369863m, 200m), (1.315789m, 10450m), (1.298701m, 900m),
            (1.282051m, 120m), (1.265823m, 2120m), (1.25m, 21257.29m), (1.234568m, 1152m), (1.219512m, 3285.6m),
            (1.204819m, 10073.87m), (1.190476m, 10050.45m), (1.176471m, 5063m), (1.162791m, 29097.92m), (1.149425m, 11544.22m),
            (1.136364m, 32571.68m), (1.123596m, 110879.23m), (1.111111m, 131577.86m), (1.098901m, 444853.44m)
        };
        /// <summary>
        /// Mirrors YesBack in the same way. For example, Yes 33.333333 (p = 0.03) becomes No
        /// 1.030928 (p = 0.97), both 45288.6.
        /// </summary>
        private static readonly (decimal P, decimal S)[] NoLay =
        {
            (1.010101m, 3163537.16m), (1.020408m, 103809.7m), (1.030928m, 45288.6m), (1.041667m, 37523.03m), (1.052632m, 89830.83m),
            (1.06383m, 398820.42m), (1.075269m, 339851m), (1.086957m, 459128.86m)
        };
    }
}
