using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Stock.Markets;

/// <summary>
/// A market of an event: its runners with their books, orders, drafts and fills, and what the
/// account holds on each. Venue updates are handed on to every runner, and each runner takes
/// those that name it.
/// </summary>
public class StockMarket
{
    private readonly object _lock = new();
    private readonly List<StockRunner> _runners = [];
    private readonly Dictionary<string, string> _mirrors = [];
    private StockPositionBook? _positions;

    public StockMarket(StockEvent stockEvent)
    {
        Event = stockEvent;
    }

    public string Id { get; init; } = string.Empty;
    public string? Name { get; init; }
    public string? IconUrl { get; init; }

    /// <summary>The event the market belongs to; Attach moves it to the cached copy.</summary>
    public StockEvent Event { get; private set; }
    public string EventId => Event.Id;
    public string? EventName => Event.Name;
    public string? SportId => Event.SportId;
    public string? SportName => Event.SportName;

    /// <summary>The event's start, unix ms.</summary>
    public long? StartAt => Event.StartAt;

    /// <summary>Price updates that carry a state, in-play flag or bet delay move these.</summary>
    public StockMarketState State { get; set; }
    public bool InPlay { get; set; }
    public int? BetDelay { get; set; }
    public int? BetDelaySeconds => BetDelay;

    /// <summary>The smallest stake the venue takes; 0 when it has none.</summary>
    public decimal MinStake { get; init; }

    /// <summary>What the account holds on each runner. Made on first use, by NewPositions.</summary>
    public StockPositionBook Positions
    {
        get { lock (_lock) return _positions ??= NewPositions(); }
    }

    /// <summary>The position book for this market; a venue with fees gives its own.</summary>
    protected virtual StockPositionBook NewPositions() => new();

    /// <summary>Whether an order of this size at this price meets the venue's minimum stake.</summary>
    public virtual bool MeetsMinimum(decimal price, decimal size) => size >= MinStake;

    /// <summary>The runners, in SortPriority order. A copy taken under the lock.</summary>
    public IReadOnlyList<StockRunner> Runners
    {
        get { lock (_lock) return [.. _runners]; }
    }

    public StockRunner? Runner(string? runnerId)
    {
        lock (_lock) return _runners.FirstOrDefault(r => r.Id == runnerId);
    }

    /// <summary>Adds runners not held yet; a runner with an id already held is dropped.</summary>
    public void AddRunners(IEnumerable<StockRunner> runners)
    {
        lock (_lock)
        {
            foreach (StockRunner runner in runners)
                if (!_runners.Any(r => r.Id == runner.Id))
                    _runners.Add(runner);
            // A stable sort, so runners with the same priority keep the order they came in.
            List<StockRunner> sorted = [.. _runners.OrderBy(r => r.SortPriority)];
            _runners.Clear();
            _runners.AddRange(sorted);
        }
    }

    /// <summary>Moves the market to the event given, e.g. the one a cache already holds.</summary>
    public void Attach(StockEvent stockEvent)
    {
        Event = stockEvent;
    }

    /// <summary>Pairs two runners as each other's complement, e.g. a binary market's Yes and No.</summary>
    public void SetMirror(string runnerId, string otherId)
    {
        lock (_lock)
        {
            _mirrors[runnerId] = otherId;
            _mirrors[otherId] = runnerId;
        }
    }

    /// <summary>The complement of a runner, or null when it has none.</summary>
    public StockRunner? Mirror(string runnerId)
    {
        string? other;
        lock (_lock)
            if (!_mirrors.TryGetValue(runnerId, out other))
                return null;
        return Runner(other);
    }

    /// <summary>
    /// Applies a price update: the market's state, then each runner's levels and traded volume.
    /// A snapshot clears the books first; levels for runners the market does not have are dropped.
    /// </summary>
    public void PriceUpdate(StockPriceUpdate update)
    {
        if (update.State is { } state) State = state;
        if (update.InPlay is { } inPlay) InPlay = inPlay;
        if (update.BetDelay is { } delay) BetDelay = delay;

        if (update.IsSnapshot)
            foreach (StockRunner runner in Runners)
                runner.Book.Clear();
        foreach (StockPriceLevel level in update.Levels)
            Runner(level.RunnerId)?.Book.Set(level.Side, level.Price, level.Size);
        foreach (StockTradedLevel level in update.Trades)
            Runner(level.RunnerId)?.Book.SetTraded(level.Price, level.Size);
        foreach (StockPublicTrade trade in update.PublicTrades)
            Runner(trade.RunnerId)?.Book.AddTraded(trade.Price, trade.Size);
    }

    /// <summary>Applies an order update; only the runner it names takes it.</summary>
    public void OrderUpdate(StockOrderUpdate update)
    {
        foreach (StockRunner runner in Runners)
            runner.OrderUpdate(update);
    }

    /// <summary>Applies a market's order history, read after a (re)start.</summary>
    public void OrderRestore(IReadOnlyList<StockOrderUpdate> updates)
    {
        List<StockRunner> runners = [.. Runners];
        foreach (StockOrderUpdate update in updates)
            foreach (StockRunner runner in runners)
                runner.OrderRestore(update);
    }

    /// <summary>Applies a fill; only the runner it names takes it.</summary>
    public void FillUpdate(StockFillUpdate update)
    {
        foreach (StockRunner runner in Runners)
            runner.TradeUpdate(update);
    }

    /// <summary>Creates or moves a draft order, keyed by its CustomOrderId, on the runner it names.</summary>
    public void DraftUpdate(StockOrderUpdate update)
    {
        Runner(update.RunnerId)?.DraftUpdate(update);
    }

    /// <summary>Adds a draft order, keyed by its CustomOrderId, to the runner it names.</summary>
    public void AddDraft(StockOrderUpdate update) => DraftUpdate(update);

    /// <summary>Drops a draft from whichever runner holds it.</summary>
    public void RemoveDraft(string customOrderId)
    {
        foreach (StockRunner runner in Runners)
            runner.RemoveDraft(customOrderId);
    }

    /// <summary>Drops every draft of every runner.</summary>
    public void ClearDrafts()
    {
        foreach (StockRunner runner in Runners)
            runner.ClearDrafts();
    }
}
