using GalmeLia.Smart.Behaviours;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using Xunit;

namespace GalmeLia.Tests.Markets;

/// <summary>The Smart Order rules the ladder's one-click executor applies.</summary>
public sealed class SmartBehaviourTests
{
    private static readonly StockLadder Ladder = new("m", [2.8m, 2.9m, 3.0m, 3.1m, 3.2m]);

    [Fact]
    public void Tick_offset_closes_a_fill_on_the_other_side_and_trailing_follows_the_best_price()
    {
        // A back of 10 at 3.0, two ticks: a lay at 2.8, of the same stake or of 10 * 3.0 / 2.8 for equal profit.
        var stake = new SmartTickOffset { Ticks = 2, Size = SmartOffsetSize.Stake }.Close(Ladder, StockSide.Back, 3.0m, 10m)!;
        var profit = new SmartTickOffset { Ticks = 2, Size = SmartOffsetSize.Profit }.Close(Ladder, StockSide.Lay, 2.9m, 10m)!;
        Assert.Equal((StockSide.Lay, 2.8m, 10m), (stake.Side, stake.Price, stake.Size));
        Assert.Equal((StockSide.Back, 3.1m, 9.35m), (profit.Side, profit.Price, profit.Size));
        Assert.Null(new SmartTickOffset { Ticks = 3 }.Close(Ladder, StockSide.Back, 2.9m, 10m));

        // Trailing one tick: a back rests a tick above the best back price, a lay a tick below the best lay.
        var book = new StockBook();
        book.Set(StockSide.Back, 2.9m, 5m);
        book.Set(StockSide.Lay, 3.1m, 5m);
        var trailing = new SmartTrailing { Ticks = 1 };
        Assert.Equal(3.0m, trailing.Target(Ladder, book, StockSide.Back));
        Assert.Equal(3.0m, trailing.Target(Ladder, book, StockSide.Lay));
    }
}
