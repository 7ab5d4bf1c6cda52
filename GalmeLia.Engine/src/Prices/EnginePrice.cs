using GalmeLia.Engine.Markets;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;

namespace GalmeLia.Engine.Prices;

/// <summary>
/// The engine worker's one-task copy of the feed: a consistent snapshot of
/// every field the strategy examines, so reads are an immutable volatile
/// reference copy.
/// </summary>
/// <remarks>
/// One copy is enough because the engine has a single strategy and a single cycle
/// — unlike the WebSocket hub, which fans one source out to many connections.
/// </remarks>
public sealed class EnginePrice
{
    /// <summary>
    /// The whole snapshot is replaced as one object and never edited in place, so a reader that
    /// copies this reference sees fields that all came from the same update.
    /// </summary>
    private volatile Snapshot _book;
    private volatile StockLadder? _ladder;

    /// <summary>
    /// Starts open, with zero bet delay, default book levels and a last price of 0.
    /// </summary>
    public EnginePrice() => _book = new Snapshot(
        EngineMarketStatus.Open, 0, default, default, default, default, default,
        default, 0m);

    public EngineMarketStatus Status => _book.Status;

    public int BetDelay => _book.BetDelay;

    public decimal BackPrice => _book.B0.Price;

    public decimal LayPrice => _book.L0.Price;

    public decimal BackSize => _book.B0.Size;

    public decimal LaySize => _book.L0.Size;

    public decimal Ltp => _book.Ltp;

    public StockLadder? Ladder => _ladder;

    public void SetLadder(StockLadder ladder) => _ladder = ladder;

    public decimal GetPrice(StockSide side) => side == StockSide.Back ? BackPrice : LayPrice;

    public EngineBookLevel GetLevel(StockSide side, int level)
    {
        // Any level other than 0 or 1, including a negative one or one above 2, returns the third
        // level.
        Snapshot o = _book;
        return side == StockSide.Back
            ? level switch { 0 => o.B0, 1 => o.B1, _ => o.B2 }
            : level switch { 0 => o.L0, 1 => o.L1, _ => o.L2 };
    }

    /// <summary>
    /// The ladder price <paramref name="steps"/> notches from <paramref name="price"/>
    /// along it, or <see langword="null"/> with no ladder.
    /// </summary>
    public decimal? Step(decimal price, int steps)
    {
        // The ladder is read once, so a concurrent SetLadder cannot change it partway through the
        // walk.
        StockLadder? ladder = _ladder;

        if (ladder is null or { Count: 0 })
        {
            return null;
        }

        int index = ladder.IndexOf(price);

        if (index < 0)
        {
            // Off-ladder places per EM-D3: round to the side of the direction,
            // then walk the remaining steps from there.
            index = ladder.IndexOf(ladder.Snap(price,
                steps < 0 ? StockSide.Lay : StockSide.Back));
            // Snapping to the ladder uses up one step in the walk's direction. For example, 3
            // steps from an off-ladder price snap and then walk 2. With 0 steps, the snapped price
            // itself is returned.
            steps -= Math.Sign(steps);
        }

        return ladder.At(index + steps);
    }

    public bool Crosses(StockSide side, decimal price)
    {
        Snapshot o = _book;
        // An empty opposite side never crosses. A back order crosses at or through the best lay,
        // and a lay order at or through the best back.
        return side == StockSide.Back
            ? !o.L0.IsEmpty && price <= o.L0.Price
            : !o.B0.IsEmpty && price >= o.B0.Price;
    }

    public bool IsBest(StockSide side, decimal price)
    {
        Snapshot o = _book;
        // When this side is empty, any price counts as best.
        return side == StockSide.Back
            ? o.B0.IsEmpty || price <= o.B0.Price
            : o.L0.IsEmpty || price >= o.L0.Price;
    }

    public decimal? MakerPrice(StockSide side)
    {
        Snapshot o = _book;
        EngineBookLevel own = side == StockSide.Back ? o.B0 : o.L0;
        EngineBookLevel contra = side == StockSide.Back ? o.L0 : o.B0;
        // Back walks the ladder by -1 and lay by +1. With this side empty, the price is one notch
        // from the opposite best, in the other direction.
        int step = side == StockSide.Back ? -1 : 1;

        if (own.IsEmpty)
        {
            return contra.IsEmpty ? null : Step(contra.Price, -step);
        }

        decimal? next = Step(own.Price, step);

        // Improves by one notch only when that does not cross. With no ladder, or with no notch
        // left, it stays at the current best.
        if (next is decimal improved && !Crosses(side, improved))
        {
            return improved;
        }

        return own.Price;
    }

    public int? SpreadTicks()
    {
        Snapshot o = _book;
        StockLadder? ladder = _ladder;

        if (ladder is null || o.B0.IsEmpty || o.L0.IsEmpty)
        {
            return null;
        }

        int back = ladder.IndexOf(o.B0.Price);
        int lay = ladder.IndexOf(o.L0.Price);

        // If either best price is off the ladder, the result is null rather than a count from a
        // bad index.
        return back >= 0 && lay >= 0 ? back - lay : null;
    }

    /// <summary>
    /// Applies another update, taking its ladder too if this copy has none yet.
    /// </summary>
    public bool Update(EnginePrice priceUpdate)
    {
        // The update's ladder is adopted only when this copy has none, and an existing ladder is
        // never replaced.
        _ladder ??= priceUpdate._ladder;

        return Apply(priceUpdate._book);
    }

    /// <summary>
    /// Applies the market's status and bet delay.
    /// </summary>
    public bool Update(EngineMarketStatus status, int betDelay) =>
        Apply(_book with
        {
            Status = status,
            BetDelay = betDelay,
        });

    /// <summary>
    /// Applies a book and last price. Only the three best levels each side are
    /// kept.
    /// </summary>
    public bool Update(StockBook book, decimal ltp)
    {
        EngineBookLevel[] backs = Levels(book, StockSide.Back);
        EngineBookLevel[] lays = Levels(book, StockSide.Lay);

        return Apply(_book with
        {
            B0 = backs[0],
            B1 = backs[1],
            B2 = backs[2],
            L0 = lays[0],
            L1 = lays[1],
            L2 = lays[2],
            Ltp = ltp,
        });
    }

    /// <summary>The three best ladder levels on a side, empty-filled.</summary>
    private static EngineBookLevel[] Levels(StockBook book, StockSide side)
    {
        IReadOnlyList<KeyValuePair<decimal, decimal>> ladder = side == StockSide.Back
            ? book.Back
            : book.Lay;

        EngineBookLevel[] levels = new EngineBookLevel[3];

        int i = 0;
        // A side with fewer than three entries leaves the remaining levels at their default value.
        foreach ((decimal price, decimal size) in ladder)
        {
            if (i == levels.Length)
            {
                break;
            }

            levels[i++] = new EngineBookLevel(price, size);
        }

        return levels;
    }

    private bool Apply(Snapshot next)
    {
        // Record equality compares every field, so an identical update returns false and keeps the
        // current reference.
        if (_book == next)
        {
            return false;
        }

        _book = next;

        return true;
    }

    /// <summary>
    /// The whole readable state, swapped as one object — see <see cref="EnginePrice"/>.
    /// </summary>
    private sealed record Snapshot(
        EngineMarketStatus Status,
        int BetDelay,
        EngineBookLevel B0, EngineBookLevel B1, EngineBookLevel B2,
        EngineBookLevel L0, EngineBookLevel L1, EngineBookLevel L2,
        decimal Ltp);
}
