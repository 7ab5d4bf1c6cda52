/*
 * Keeps a thread-safe price ladder of back and lay sizes, plus traded volume per price, all behind
 * one lock. Set writes or removes a level and recomputes the cached best prices. Readers get
 * copied snapshots. Clear empties both sides but keeps traded volume.
 */
using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Markets;

public sealed class StockBook
{
    private static readonly IComparer<decimal> Descending = Comparer<decimal>.Create((x, y) => y.CompareTo(x));

    private readonly object _lock = new();
    private readonly SortedDictionary<decimal, decimal> _back = new();
    /// <summary>
    /// Lay levels use the descending comparer, so the highest price comes first.
    /// </summary>
    private readonly SortedDictionary<decimal, decimal> _lay = new(Descending);
    private readonly SortedDictionary<decimal, decimal> _traded = new();
    private decimal? _bestBack, _bestLay;

    /// <summary>
    /// Each getter copies the levels into a new list under the lock, so callers can iterate while
    /// Set keeps writing.
    /// </summary>
    public IReadOnlyList<KeyValuePair<decimal, decimal>> Back { get { lock (_lock) return [.. _back]; } }
    public IReadOnlyList<KeyValuePair<decimal, decimal>> Lay { get { lock (_lock) return [.. _lay]; } }
    public IReadOnlyList<KeyValuePair<decimal, decimal>> Traded { get { lock (_lock) return [.. _traded]; } }
    public decimal? BestBack { get { lock (_lock) return _bestBack; } }
    public decimal? BestLay { get { lock (_lock) return _bestLay; } }

    public decimal Size(StockSide side, decimal price)
    {
        lock (_lock) return (side == StockSide.Back ? _back : _lay).TryGetValue(price, out var s) ? s : 0;
    }

    public void Clear()
    {
        lock (_lock) { _back.Clear(); _lay.Clear(); _bestBack = null; _bestLay = null; }
    }

    public void Set(StockSide side, decimal price, decimal size)
    {
        lock (_lock)
        {
            var book = side == StockSide.Back ? _back : _lay;
            // A size of zero or less removes the level instead of storing it.
            if (size <= 0) book.Remove(price); else book[price] = size;
            // Both best prices are recomputed from the first sorted key after every write: the
            // lowest back price and the highest lay price, or null when a side is empty.
            _bestBack = _back.Count > 0 ? _back.Keys.First() : null;
            _bestLay = _lay.Count > 0 ? _lay.Keys.First() : null;
        }
    }

    public void SetTraded(decimal price, decimal size)
    {
        lock (_lock) _traded[price] = size;
    }

    public void AddTraded(decimal price, decimal size)
    {
        // Adds to any volume already at that price, starting from zero; SetTraded overwrites it
        // instead.
        lock (_lock) _traded[price] = _traded.GetValueOrDefault(price) + size;
    }
}
