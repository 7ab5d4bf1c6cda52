using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;

namespace GalmeLia.Smart.Behaviours;

/// <summary>How the closing order of a tick offset is sized: the same stake, or an equal profit on both outcomes.</summary>
public enum SmartOffsetSize
{
    Stake,
    Profit,
}

/// <summary>A rule a Smart Order executor applies to its order.</summary>
public interface ISmartBehaviour
{
}

/// <summary>Once the order matches, a closing order goes to the other side, <see cref="Ticks"/> ticks better.</summary>
public sealed class SmartTickOffset : ISmartBehaviour
{
    public int Ticks { get; init; }
    public SmartOffsetSize Size { get; init; }

    /// <summary>The closing order for a fill, or null when the ladder has no rung that far.</summary>
    public StockOrderRequest? Close(StockLadder ladder, StockSide side, decimal price, decimal matched)
    {
        // A back is closed by a lay at a lower price, a lay by a back at a higher one.
        var rung = ladder.Nearest(price) is { } nearest ? ladder.GetNext(nearest, side == StockSide.Back ? -Ticks : Ticks) : null;
        if (rung is not { } close || close <= 1m || matched <= 0)
            return null;

        // Equal profit: 10 backed at 3.0 closed by a lay at 2.5 lays 10 * 3.0 / 2.5 = 12.
        var size = Size == SmartOffsetSize.Profit ? decimal.Round(matched * price / close, 2) : matched;
        return new StockOrderRequest { Side = side == StockSide.Back ? StockSide.Lay : StockSide.Back, Price = close, Size = size };
    }
}

/// <summary>While the order waits unmatched, it follows the best price of its side, <see cref="Ticks"/> ticks behind.</summary>
public sealed class SmartTrailing : ISmartBehaviour
{
    public int Ticks { get; init; }

    /// <summary>The price the order should rest at for this book, or null while the book has no price on its side.</summary>
    public decimal? Target(StockLadder ladder, StockBook book, StockSide side)
    {
        var best = side == StockSide.Back ? book.BestBack : book.BestLay;
        if (best is not { } price || ladder.Nearest(price) is not { } rung)
            return null;

        // A back rests above the best back price, a lay below the best lay price.
        return ladder.GetNext(rung, side == StockSide.Back ? Ticks : -Ticks) ?? rung;
    }
}
