/*
 * Unit-checks the market model without any venue. It covers ladder snapping and tick arithmetic,
 * runner books built from price updates, order status and trade accounting, runner profit and
 * hedge sums, node id parsing, and market kind titles. Markets come from FakeStock.Market, so
 * runners r1 and r2 exist. Updates go straight into the market's PriceUpdate and OrderUpdate
 * methods.
 */
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Markets.Types;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using Xunit;

namespace GalmeLia.Tests.StockModel;

public class StockModelTests
{
    [Fact]
    public void Ladder_snaps_steps_finds_nearest_counts_ticks_and_sizes_decimals()
    {
        // Prices are given out of order; the asserts expect the ascending ladder 1.01, 1.02, 2.00,
        // 2.02, 2.04, 10, 20.
        var ladder = new StockLadder("m1", [2.02m, 1.01m, 2.00m, 1.02m, 2.04m, 10m, 20m]);

        Assert.Equal(2.00m, ladder.Snap(1.5m, StockSide.Back));   // a back is priced up
        Assert.Equal(1.02m, ladder.Snap(1.5m, StockSide.Lay));    // a lay is priced down
        Assert.Equal(20m, ladder.Snap(50m, StockSide.Back));      // past the top it clamps
        // Two steps up from 2.00: first 2.02, then 2.04.
        Assert.Equal(2.04m, ladder.GetNext(2.00m, 2));
        // Five steps up from 2.00 would pass 20, the top price, so the result is null.
        Assert.Null(ladder.GetNext(2.00m, 5));
        Assert.Null(ladder.GetNext(2.01m, 1));                    // off the ladder
        Assert.Equal(2.02m, ladder.Nearest(2.01m));               // a tie goes up
        Assert.Equal(3, ladder.Ticks(1.0m, 2.019m));
        // 2.02 needs two decimals and 20 needs none.
        Assert.Equal(2, ladder.DecimalsAt(ladder.IndexOf(2.02m)));
        Assert.Equal(0, ladder.DecimalsAt(ladder.IndexOf(20m)));
    }

    [Fact]
    public void Book_keeps_best_prices_and_traded_volume_from_price_updates()
    {
        var market = FakeStock.Market(new StockEvent { Id = "e1" });
        var book = market.Runner("r1")!.Book;

        market.PriceUpdate(new StockPriceUpdate
        {
            MarketId = "m1", ReceivedTime = 1, IsSnapshot = true, State = StockMarketState.Suspended, InPlay = true,
            Levels =
            [
                new StockPriceLevel { RunnerId = "r1", Side = StockSide.Buy, Price = 2.0m, Size = 5 },
                new StockPriceLevel { RunnerId = "r1", Side = StockSide.Buy, Price = 1.9m, Size = 7 },
                new StockPriceLevel { RunnerId = "r1", Side = StockSide.Sell, Price = 2.1m, Size = 3 },
                new StockPriceLevel { RunnerId = "r1", Side = StockSide.Sell, Price = 2.2m, Size = 4 },
                new StockPriceLevel { RunnerId = "zz", Side = StockSide.Sell, Price = 9m, Size = 4 },
            ],
            Trades = [new StockTradedLevel { RunnerId = "r1", Price = 2.0m, Size = 100 }],
            PublicTrades = [new StockPublicTrade { RunnerId = "r1", Side = StockSide.Back, Price = 2.0m, Size = 5 }],
        });
        Assert.Equal((1.9m, 2.2m), (book.BestBack, book.BestLay));
        // The 100 traded at 2.0 plus the public back trade of 5 at 2.0 make 105.
        Assert.Equal(105m, book.Traded.Single().Value);
        // A snapshot also carries the market state and the in-play flag onto the market.
        Assert.Equal((StockMarketState.Suspended, true), (market.State, market.InPlay));

        // A size of 0 removes a level; a snapshot starts the levels over but keeps the volume.
        market.PriceUpdate(new StockPriceUpdate { MarketId = "m1", ReceivedTime = 2, Levels = [new StockPriceLevel { RunnerId = "r1", Side = StockSide.Back, Price = 1.9m, Size = 0 }] });
        Assert.Equal(2.0m, book.BestBack);
        // An empty snapshot clears every level.
        market.PriceUpdate(new StockPriceUpdate { MarketId = "m1", ReceivedTime = 3, IsSnapshot = true });
        Assert.Equal((null, null), (book.BestBack, book.BestLay));
        Assert.Equal(105m, book.Traded.Single().Value);
    }

    [Fact]
    public void Order_keeps_a_final_status_and_counts_each_trade_once()
    {
        var order = new StockOrder { OrderId = "o1", MarketId = "m1", RunnerId = "r1", Side = StockSide.Back, Price = 3m, Size = 10m };

        // Only the first sight of a trade returns non-null; both the repeat of t1 and the
        // zero-size trade return null.
        Assert.NotNull(order.TradeUpdate(FakeStock.Trade("t1", 2m, 3.0m)));
        Assert.Null(order.TradeUpdate(FakeStock.Trade("t1", 2m, 3.0m)));   // the same trade again
        Assert.Null(order.TradeUpdate(FakeStock.Trade("t0", 0m)));         // nothing matched
        order.TradeUpdate(FakeStock.Trade("t2", 1m, 6.0m));
        // Matched is 2 + 1 = 3, and the average is weighted by size: (2×3.0 + 1×6.0)/3 = 4.0.
        Assert.Equal((3m, 4.0m), (order.Matched, order.AveragePrice));

        Assert.True(order.SetStatus(StockOrderStatus.PartiallyMatched));
        Assert.True(order.Status.IsLive());
        Assert.True(order.SetStatus(StockOrderStatus.Canceled));
        Assert.False(order.SetStatus(StockOrderStatus.Live));              // cancelled is final
        Assert.Equal(StockOrderStatus.Cancelled, order.Status);
        // Redraft returns false once an order is no longer a draft.
        Assert.False(order.Redraft(StockSide.Lay, 2m, 5m));                // only a draft moves
    }

    [Fact]
    public void Runner_position_pays_if_win_and_if_lose_and_levels_with_a_hedge()
    {
        var market = FakeStock.Market(new StockEvent { Id = "e1" });
        var runner = market.Runner("r1")!;

        // A back of 10 at 4.0 matched, and a lay of 5 at 2.0 still resting.
        market.OrderUpdate(FakeStock.Order("o1", StockOrderStatus.Matched, FakeStock.Trade("t1", 10m, 4.0m)));
        // This lay is still resting, so it counts toward Expected but not toward Position.
        market.OrderUpdate(new StockOrderUpdate { OrderId = "o2", MarketId = "m1", RunnerId = "r1", Side = StockSide.Lay, Status = StockOrderStatus.Live, Price = 2m, Size = 5m });

        // A back of 10 at 4.0 gives 10×(4−1) = 30 if it wins and −10 if it loses.
        Assert.Equal(new StockPnl(30m, -10m), runner.Position);
        // Counting the lay of 5 at 2.0 as if matched gives a win of 30 − 5×(2−1) = 25 and a loss
        // of −10 + 5 = −5.
        Assert.Equal(new StockPnl(25m, -5m), runner.Expected);
        // At 3.0: -10 + 40/3 either way, reached by laying 40/3.
        Assert.Equal(-10m + 40m / 3m, runner.Green(3m));
        // Laying S at 3 makes the win 30 − 2S and the loss −10 + S; setting them equal gives 3S =
        // 40, so S = 40/3.
        Assert.Equal(new StockGreenStake(StockSide.Lay, 40m / 3m), runner.GreenStake(3m));
        Assert.Equal(-10m, runner.Green(1m));                              // nothing matches at 1.0
        Assert.Equal(StockPnl.Flat, market.Runner("r2")!.Position);
    }

    [Fact]
    public void Node_ids_round_trip_and_market_kinds_have_titles()
    {
        // The value holds a colon of its own and still round-trips through TryParse.
        var id = StockNodeId.Make(StockNodeId.Event, "1:2");

        Assert.True(StockNodeId.TryParse(id, out var kind, out var value));
        Assert.Equal((StockNodeId.Event, "1:2"), (kind, value));
        // Parsing fails when the kind before the colon or the value after it is missing.
        Assert.False(StockNodeId.TryParse(":5", out _, out _));
        Assert.False(StockNodeId.TryParse("t:", out _, out _));
        Assert.Equal("Over-Under", StockMarketKinds.Title(StockMarketKind.OverUnder));
        Assert.Equal("Match Odds", StockMarketKinds.Title(StockMarketKind.MatchOdds));
        // A number outside the enum gets the title Other.
        Assert.Equal("Other", StockMarketKinds.Title((StockMarketKind)99));
    }
}
