/*
 * Holds one market's latest copy and its listeners, and passes each market, price, order and score
 * update on to every subscribed listener. ApplyBook turns a price update into the top of book for
 * each runner it touches. It returns only the runners whose top differs from the last one kept, so
 * a caller can store just the moves. Listeners are keyed by their Id, so a second subscribe with
 * the same Id replaces the first.
 */
using System.Collections.Concurrent;
using GalmeLia.Engine.Scores;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Value equality over all six fields is how ApplyBook tells whether a runner's top really moved.
/// </summary>
internal readonly record struct EngineBookTop(
    decimal BackPrice,
    decimal BackSize,
    decimal LayPrice,
    decimal LaySize,
    bool InPlay,
    int State);

internal sealed class EngineMarket(StockMarket market)
{
    private readonly ConcurrentDictionary<long, IMarketListener> _listeners = new();
    /// <summary>
    /// A plain dictionary, so every read and write of it stays under _bookLock.
    /// </summary>
    private readonly Dictionary<string, EngineBookTop> _tops = new(StringComparer.Ordinal);
    private readonly Lock _bookLock = new();

    public long Id { get; set; }
    public StockMarket Market { get; private set; } = market;
    public string MarketId => Market.Id;
    public DateTime? LiveAt { get; set; }
    /// <summary>
    /// True once the last listener has unsubscribed; InstrumentManager then removes the market.
    /// </summary>
    public bool IsIdle => _listeners.IsEmpty;

    public void Subscribe(IMarketListener listener)
    {
        _listeners[listener.Id] = listener;
    }

    public void Unsubscribe(IMarketListener listener)
    {
        _listeners.TryRemove(listener.Id, out _);
    }

    public void OnMarketUpdated(StockMarket market)
    {
        // The new copy is kept before the listeners run, so later ApplyBook calls read runners and
        // state from it.
        Market = market;

        foreach (var listener in _listeners.Values)
        {
            listener.OnMarketUpdated(market);
        }
    }

    public IReadOnlyList<(string RunnerId, EngineBookTop Top)> ApplyBook(StockPriceUpdate update)
    {
        var changed = new List<(string RunnerId, EngineBookTop Top)>();
        var touched = new HashSet<string>(StringComparer.Ordinal);

        if (update.IsSnapshot)
        {
            // A snapshot stands for the whole book, so every runner of the market is checked.
            foreach (var held in Market.Runners)
            {
                touched.Add(held.Id);
            }
        }

        foreach (var level in update.Levels)
        {
            touched.Add(level.RunnerId);
        }

        // Holding the lock across the compare and the store keeps two concurrent updates from both
        // reporting, or both missing, the same move.
        using (_bookLock.EnterScope())
        {
            foreach (var runnerId in touched)
            {
                var held = Market.Runner(runnerId);
                // Runners that the held market copy does not know are skipped and never enter
                // _tops.
                if (held is null)
                {
                    continue;
                }

                var book = held.Book;

                // An empty side is kept as price 0, and its size is then read at price 0.
                var backPrice = book.BestBack ?? 0m;
                var layPrice = book.BestLay ?? 0m;

                // InPlay and State fall back to the market copy when the update leaves them null.
                var top = new EngineBookTop(
                    backPrice,
                    book.Size(StockSide.Back, backPrice),
                    layPrice,
                    book.Size(StockSide.Lay, layPrice),
                    update.InPlay ?? Market.InPlay,
                    (int)(update.State ?? Market.State));

                // The first top seen for a runner always counts as a change. If a runner held
                // (2.5, 100, 2.52, 80) and an update leaves those four values and the state the
                // same, no row is returned for it.
                if (_tops.TryGetValue(runnerId, out var previous) && previous == top)
                {
                    continue;
                }

                _tops[runnerId] = top;
                changed.Add((runnerId, top));
            }
        }

        return changed;
    }

    public void OnPriceUpdated(StockPriceUpdate update)
    {
        foreach (var listener in _listeners.Values)
        {
            listener.OnPriceUpdated(update);
        }
    }

    public void OnOrderUpdated(StockOrder order)
    {
        foreach (var listener in _listeners.Values)
        {
            listener.OnOrderUpdated(order);
        }
    }

    public void OnScoreUpdated(EngineScore score)
    {
        foreach (var listener in _listeners.Values)
        {
            listener.OnScoreUpdated(score);
        }
    }
}
