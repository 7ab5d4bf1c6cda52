/*
 * Simulates an exchange over one recorded market. Placed orders are queued with a latency offset
 * and become active when Activate is called with a simulated time at or past that offset. They are
 * then matched against recorded book tops and trade prints passed to Apply. One lock guards the
 * shared state: latest tops per runner, orders by id, the fill log, market state and the
 * subscription flag. Updates are collected while the lock is held and raised as OrderUpdated and
 * PriceUpdated only after it is released. Discovery calls expose the recording as one event with
 * one market, while balance, position and trade-history calls return empty results.
 */
using System.Globalization;
using GalmeLia.Replay.Reading;
using GalmeLia.Replay.Records;
using GalmeLia.Replay.Tape;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Replay.Exchange;

/// <summary>
/// A simulated exchange over one recorded market. Placed orders take effect after the configured latency and are
/// matched against the recorded tape. <see cref="Apply"/> is the single point where tape events mutate the book,
/// raised on <see cref="PriceUpdated"/> and settled on <see cref="OrderUpdated"/>.
/// Balances are zero, trade history is empty and redeem is not supported.
/// </summary>
public sealed class ReplayStock : BetStock, IStock, IDisposable
{
    private static readonly decimal Tick = 0.01m;
    private static readonly StockAccount ReplayAccount = new() { Address = "replay", Kind = "replay" };

    private readonly RecordedMarket _market;
    private readonly TimeProvider _clock;
    private readonly ReplaySettings _settings;
    private readonly System.Threading.Lock _lock = new();
    /// <summary>
    /// Latest recorded top for each runner id, replaced whole on every book event and never reduced
    /// by fills.
    /// </summary>
    private readonly Dictionary<string, TapeBook> _tops = new(StringComparer.Ordinal);
    /// <summary>
    /// Every placed order by id; the shown code never removes entries, so cancelled and completed
    /// orders stay here for lookups and history.
    /// </summary>
    private readonly Dictionary<string, ReplayOrder> _orders = new(StringComparer.Ordinal);
    /// <summary>
    /// Append-only log of fills in the order they happened; Trades scans it to rebuild an order's
    /// trades.
    /// </summary>
    private readonly List<ReplayFill> _fills = [];

    private StockMarketState _state = StockMarketState.Open;
    /// <summary>
    /// Last issued order id, so the first order placed gets id "1".
    /// </summary>
    private long _sequence;
    /// <summary>
    /// Set once by SubscribeMarketsAsync; until then Apply builds no snapshots.
    /// </summary>
    private bool _subscribed;

    public ReplayStock(RecordedMarket market, TimeProvider clock, ReplaySettings settings)
    {
        _market = market;
        _clock = clock;
        _settings = settings;
    }

    public StockType Type => StockType.Replay;
    public event Action<StockPriceUpdate>? PriceUpdated;
    public event Action<StockOrderUpdate>? OrderUpdated;
    /// <summary>
    /// These four events have empty accessors, so handlers are discarded and never invoked.
    /// </summary>
    public event Action<StockFillUpdate>? FillUpdated { add { } remove { } }
    public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated { add { } remove { } }
    public event Action<StockGameUpdate>? GameUpdated { add { } remove { } }
    public event Action<StockLink>? LinkChanged { add { } remove { } }
    public StockAccount Account => ReplayAccount;
    public StockLink Link => StockLink.Open;
    /// <summary>
    /// Returns a copy taken under the lock, so callers can enumerate it while tape events keep
    /// adding fills.
    /// </summary>
    public IReadOnlyList<ReplayFill> Fills { get { lock (_lock) { return _fills.ToArray(); } } }

    public IReadOnlyList<ReplayOrder> Orders
    {
        get { lock (_lock) { return _orders.Values.ToArray(); } }
    }

    /// <summary>
    /// Earliest ActiveMicros among live orders that are still queued, or null when none are waiting
    /// for activation.
    /// </summary>
    public long? NextActivation
    {
        get
        {
            using var guard = _lock.EnterScope();
            long? next = null;
            foreach (var order in _orders.Values)
            {
                if (order.IsActive || !order.IsLive) continue;
                if (next is null || order.ActiveMicros < next.Value) next = order.ActiveMicros;
            }
            return next;
        }
    }

    /// <summary>
    /// Credentials are ignored.
    /// </summary>
    public override void SetCredentials(string appId, string apiKey, string walletId) { }

    /// <summary>Applies everything queued whose activation time has passed, at simulated time, in order.</summary>
    public void Activate(long micros)
    {
        var updates = new List<StockOrderUpdate>();
        lock (_lock)
        {
            // The query is materialised before any flag changes, and sorting by ActiveMicros
            // raises updates in activation order.
            foreach (var order in _orders.Values
                         .Where(o => !o.IsActive && o.IsLive && o.ActiveMicros <= micros)
                         .OrderBy(o => o.ActiveMicros)
                         .ToList())
            {
                order.IsActive = true;
                if (_state == StockMarketState.Open)
                {
                    // With no top seen yet for the runner, an order that may rest is flagged to
                    // take against the first book that arrives, and continue skips the cancel
                    // step. When the market is closed, the order is activated without matching.
                    if (_tops.TryGetValue(order.RunnerId, out var top)) Take(order, top, micros, updates);
                    else if (!order.CancelUnmatched) { order.AwaitsBook = true; continue; }
                }
                // A cancel-unmatched order loses whatever Take left: size 10 with 4 held at the
                // top fills 4 and cancels 6. With no book, or a closed market, the whole size is
                // cancelled.
                if (order.CancelUnmatched && order.IsLive)
                {
                    order.Cancelled = order.Remaining;
                    order.Status = StockOrderStatus.Cancelled;
                    updates.Add(ToUpdate(order, []));
                }
            }
        }
        Raise(updates);
    }

    /// <summary>
    /// Matches an aggressive order against the top it has reached. Takes what the top depth holds at its price
    /// and leaves the rest working.
    /// </summary>
    private void Take(ReplayOrder order, TapeBook top, long micros, List<StockOrderUpdate> updates)
    {
        // A buy meets the lay side of the top and a sell meets the back side.
        var (price, held) = order.Side == StockSide.Buy
            ? (top.Lay, top.LaySize)
            : (top.Back, top.BackSize);
        // Nothing happens when that side is empty or ReplayOrder.Takes refuses the price.
        if (price is not { } p || held <= 0m || !order.Takes(p)) return;
        // Marking the order as crossed stops Apply from also filling its remainder as maker on a
        // later book that still crosses.
        order.Crossed = true;
        // The fill is capped by the depth shown, e.g. remaining 10 against 4 held fills 4 as taker
        // at the top price and leaves 6 working. The top itself is not reduced, so other orders
        // see the same depth.
        updates.Add(Fill(order, p, Math.Min(order.Remaining, held), maker: false, micros));
    }

    /// <summary>Applies one tape event at its recorded time. The only mutation point.</summary>
    public void Apply(TapeEvent tapeEvent)
    {
        var updates = new List<StockOrderUpdate>();
        StockPriceUpdate? book = null;
        lock (_lock)
        {
            if (tapeEvent is TapeBook top)
            {
                _tops[top.RunnerId] = top;
                // The snapshot is built after the new top is stored, so it includes it, and it is
                // raised before the fills this event causes.
                if (_subscribed) book = Snapshot(top.Micros);
                foreach (var order in Live(top.RunnerId))
                {
                    // An order that activated before any book existed gets its taker match against
                    // this first book instead of the maker check.
                    if (order.AwaitsBook)
                    {
                        order.AwaitsBook = false;
                        Take(order, top, top.Micros, updates);
                        continue;
                    }
                    var reached = order.Side == StockSide.Buy ? top.Lay : top.Back;
                    var takes = reached is { } t && order.Takes(t);
                    // Fills only on the change from not crossing to crossing, and then the whole
                    // remainder at the order's own price with no fee, whatever size the top shows.
                    // Example: an order left with 6 after a partial taker fill stays unfilled
                    // while books keep crossing. It fills once a book moves away and a later one
                    // crosses again.
                    if (takes && !order.Crossed) updates.Add(Fill(order, order.Price, order.Remaining, maker: true, top.Micros));
                    order.Crossed = takes;
                }
            }
            else if (tapeEvent is TapePrint print)
            {
                // ReplayOrder.FilledBy decides whether a print at this price reaches the order; if
                // so, the full remainder fills as maker at the order's price.
                foreach (var order in Live(print.RunnerId))
                    if (order.FilledBy(print.Price)) updates.Add(Fill(order, order.Price, order.Remaining, maker: true, print.Micros));
            }
        }
        if (book is not null) PriceUpdated?.Invoke(book);
        Raise(updates);
    }

    /// <summary>Closes the market: later placements are rejected and a closed-state update is raised.</summary>
    public void Close()
    {
        // Only placement checks the state. Orders already working stay live, and Apply keeps
        // matching them.
        lock (_lock) _state = StockMarketState.Closed;
        var micros = _clock.GetUtcNow().ToUnixTimeMilliseconds();
        // The closed update carries the clock's current Unix milliseconds as both times and no
        // levels.
        PriceUpdated?.Invoke(new StockPriceUpdate { MarketId = _market.Market, StockTime = micros, ReceivedTime = micros, State = StockMarketState.Closed });
    }

    /// <summary>
    /// No capability of either kind is reported.
    /// </summary>
    public bool Supports(StockCapability capability) => false;

    public bool Supports(StockOrderCapability capability) => false;

    /// <summary>
    /// Queued orders are excluded; the list is taken before the caller's loop fills anything.
    /// </summary>
    private IEnumerable<ReplayOrder> Live(string runnerId) => _orders.Values.Where(o => o.IsActive && o.IsLive && o.RunnerId == runnerId).ToList();

    private StockOrderUpdate Fill(ReplayOrder order, decimal price, decimal size, bool maker, long micros)
    {
        // Because odds is 1/price, stake times odds equals size. The taker fee is therefore size ×
        // rate × odds × (1 − odds). Example: size 10 at 2.0 with rate 0.02 gives 20 × 0.02 × 0.5 ×
        // 0.5 = 0.1.
        var stake = size * price;
        var odds = 1m / price;
        // Makers pay no fee.
        var fee = maker ? 0m : Math.Round(stake * _settings.TakerFeeRate * odds * (1m - odds), 4);
        // The trade id is the order id plus matched size after this fill, e.g. order 3 filling 4
        // then 6 gives "3:4" and "3:10".
        var fill = new ReplayFill($"{order.Id}:{order.Matched + size}", order.Id, micros, order.RunnerId, order.Side, price, size, fee, maker);
        _fills.Add(fill);
        order.Matched += size;
        order.MatchedValue += size * price;
        // Completed once nothing remains, otherwise Partial.
        order.Status = order.Remaining <= 0m ? StockOrderStatus.Completed : StockOrderStatus.Partial;
        return ToUpdate(order, [ToTradeUpdate(fill)]);
    }

    /// <summary>
    /// Linear scan of the whole fill log, keeping fill order.
    /// </summary>
    private List<StockTradeUpdate> Trades(ReplayOrder order)
    {
        var updates = new List<StockTradeUpdate>();
        foreach (var fill in _fills)
            if (fill.OrderId == order.Id) updates.Add(ToTradeUpdate(fill));
        return updates;
    }

    /// <summary>
    /// MatchedAt converts microseconds to milliseconds.
    /// </summary>
    private static StockTradeUpdate ToTradeUpdate(ReplayFill fill) => new()
    {
        TradeId = fill.TradeId, Side = fill.Side, Price = fill.Price, Size = fill.Size, Fee = fill.Fee,
        IsMaker = fill.IsMaker, MatchedAt = fill.Micros / 1000,
    };

    /// <summary>
    /// Called only after the lock is released, so handlers may call back into this exchange.
    /// </summary>
    private void Raise(List<StockOrderUpdate> updates) { foreach (var update in updates) OrderUpdated?.Invoke(update); }

    /// <summary>
    /// Covers every runner with a recorded top, not only the one that changed. The back price
    /// becomes a Buy level and the lay price a Sell level, and empty sides are left out.
    /// </summary>
    private StockPriceUpdate Snapshot(long micros)
    {
        var levels = new List<StockPriceLevel>();
        foreach (var top in _tops.Values)
        {
            if (top.Back is { } back && top.BackSize > 0m) levels.Add(new StockPriceLevel { RunnerId = top.RunnerId, Side = StockSide.Buy, Price = back, Size = top.BackSize });
            if (top.Lay is { } lay && top.LaySize > 0m) levels.Add(new StockPriceLevel { RunnerId = top.RunnerId, Side = StockSide.Sell, Price = lay, Size = top.LaySize });
        }
        return new StockPriceUpdate
        {
            MarketId = _market.Market, StockTime = micros / 1000, ReceivedTime = micros / 1000,
            IsSnapshot = true, State = _state, InPlay = false, Levels = levels,
        };
    }

    /// <summary>
    /// The series id when recorded, otherwise the market id doubles as the event id.
    /// </summary>
    private string EventId => _market.Series ?? _market.Market;

    private StockMarketState State()
    {
        lock (_lock) return _state;
    }

    private StockEvent Event() => new()
    {
        Id = EventId, Name = _market.Name, StartAt = _market.Start.ToUnixTimeMilliseconds(),
    };

    private StockMarket Market(StockEvent stockEvent)
    {
        var market = new StockMarket(stockEvent) { Id = _market.Market, Name = _market.Name, State = State() };
        var runners = new List<StockRunner>();
        for (var i = 0; i < _market.Runners.Count; i++)
        {
            var runner = _market.Runners[i];
            // Runners keep their recorded order through SortPriority.
            runners.Add(new ReplayRunner(market) { Id = runner.Id, Title = runner.Title, SortPriority = i });
        }
        market.AddRunners(runners);
        return market;
    }

    /// <summary>
    /// SizeRemaining reads 0 once the order is no longer live, whatever Remaining holds; PlacedAt
    /// is in milliseconds.
    /// </summary>
    private static StockOrderUpdate ToUpdate(ReplayOrder order, IReadOnlyList<StockTradeUpdate> trades) => new()
    {
        OrderId = order.Id, MarketId = order.MarketId, RunnerId = order.RunnerId, Side = order.Side,
        Status = order.Status, Price = order.Price, Size = order.Size,
        PlacedAt = order.PlacedMicros / 1000,
        SizeRemaining = order.IsLive ? order.Remaining : 0m,
        Trades = trades,
    };

    private static StockOrderResult Rejected(string code) => new() { Reason = StockRejectReason.Rejected, Code = code };

    /// <summary>
    /// Forwards the interface member to the base class implementation.
    /// </summary>
    string IStock.GetCustomOrderId() => base.GetCustomOrderId();

    // --- trading ---

    /// <summary>The book at the current simulated instant.</summary>
    public Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default)
    {
        // Built at the clock's current time converted to recording microseconds; any other market
        // id gives null.
        lock (_lock)
            return Task.FromResult<StockPriceUpdate?>(marketId == _market.Market ? Snapshot(RecordTime.Micros(_clock.GetUtcNow())) : null);
    }

    public Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockTradedLevel>>([]);

    public Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult(StockRedeem.Of(StockRedeemStatus.NotSupported));

    /// <summary>
    /// Queues the order as working; it takes effect once the configured latency has passed at simulated time
    /// and is then matched against the recorded tape.
    /// </summary>
    public Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
    {
        // The runner check uses only the immutable recording, so it runs before the lock is taken.
        var now = RecordTime.Micros(_clock.GetUtcNow());
        if (runner.Market.Id != _market.Market
            || _market.Runners.All(r => r.Id != runner.Id))
            return Task.FromResult(Rejected("UNKNOWN_MARKET"));
        using var guard = _lock.EnterScope();
        if (_state != StockMarketState.Open) return Task.FromResult(Rejected("MARKET_CLOSED"));
        // Prices below 1.01 and non-positive sizes are refused.
        if (request.Price < 1.01m || request.Size <= 0m) return Task.FromResult(Rejected("INVALID_ORDER"));

        var order = new ReplayOrder
        {
            Id = (++_sequence).ToString(CultureInfo.InvariantCulture),
            MarketId = runner.Market.Id, RunnerId = runner.Id, Side = request.Side,
            Price = request.Price, Size = request.Size, PlacedMicros = now,
            ActiveMicros = now + _settings.Latency.Ticks / 10,
            CancelUnmatched = request.CancelUnmatched,
        };
        _orders[order.Id] = order;
        // The result carries no trades; matching happens only once Activate reaches ActiveMicros.
        return Task.FromResult(new StockOrderResult { Order = ToUpdate(order, []) });
    }

    public Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        StockOrderUpdate? update;
        lock (_lock)
        {
            if (!_orders.TryGetValue(orderId, out var order)) return Task.FromResult(new StockOrderResult { Reason = StockRejectReason.Rejected, Code = "BET_NOT_FOUND" });
            // Cancelling an order that is no longer live returns its current state with its trades
            // and raises no event.
            if (!order.IsLive) return Task.FromResult(new StockOrderResult { Order = ToUpdate(order, Trades(order)) });
            order.Cancelled = order.Remaining;
            order.Status = StockOrderStatus.Cancelled;
            // The cancelled remainder is recorded, and the update raised after the lock carries no
            // trades.
            update = ToUpdate(order, []);
        }
        OrderUpdated?.Invoke(update);
        return Task.FromResult(new StockOrderResult { Order = update });
    }

    public Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default)
    {
        lock (_lock)
            return Task.FromResult(_orders.TryGetValue(orderId, out var order) ? ToUpdate(order, Trades(order)) : null);
    }

    public Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default)
    {
        lock (_lock)
        {
            var updates = new List<StockOrderUpdate>();
            foreach (var order in _orders.Values)
                if (order.IsLive) updates.Add(ToUpdate(order, Trades(order)));
            return Task.FromResult<IReadOnlyList<StockOrderUpdate>>(updates);
        }
    }

    public Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default)
    {
        lock (_lock)
        {
            var updates = new List<StockOrderUpdate>();
            // Orders in every state are returned, filtered only by market id.
            foreach (var order in _orders.Values)
                if (order.MarketId == marketId) updates.Add(ToUpdate(order, Trades(order)));
            return Task.FromResult<IReadOnlyList<StockOrderUpdate>>(updates);
        }
    }

    public Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockPosition>>([]);

    public Task<IReadOnlyList<Stock.Account.StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<Stock.Account.StockTrade>>([]);

    public Task<bool> LoginAsync(CancellationToken ct = default) => Task.FromResult(true);

    public Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockBalance>>([]);

    public Task SubscribeBalancesAsync(CancellationToken ct = default) => Task.CompletedTask;

    public Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default) =>
        Task.FromResult(new StockNodePage { Nodes = [] });

    /// <summary>The recorded market as one event.</summary>
    public Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default) =>
        State() == StockMarketState.Closed && !filter.IncludeClosed
            ? Task.FromResult(new StockEventPage { Events = [] })
            : Task.FromResult(new StockEventPage { Events = [Event()] });

    public Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default) =>
        Task.FromResult<StockEvent?>(eventId == EventId ? Event() : null);

    public Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockEvent?>(marketId == _market.Market ? Event() : null);

    public Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockMarket>>(stockEvent.Id == EventId ? [Market(stockEvent)] : []);

    public Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default) =>
        Task.FromResult(stockEvent.Id == EventId && marketId == _market.Market ? Market(stockEvent) : null);

    /// <summary>A synthetic ladder with one price for each hundredth of probability.</summary>
    public Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default)
    {
        if (marketId != _market.Market) return Task.FromResult<StockLadder?>(null);
        var prices = new List<decimal>();
        // Odds 0.01 through 0.99 give 99 prices, from 100 down to 1.010101, with 1/0.03 rounded to
        // 33.333333.
        for (var odds = 0.01m; odds < 1m; odds += 0.01m) prices.Add(Math.Round(1m / odds, 6));
        return Task.FromResult<StockLadder?>(new StockLadder(marketId, prices));
    }

    public Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        StockPriceUpdate? snapshot = null;
        lock (_lock)
        {
            // Later calls are ignored once subscribed, and so are calls whose set lacks this
            // market.
            if (!marketIds.Contains(_market.Market) || _subscribed) return Task.CompletedTask;
            _subscribed = true;
            // The initial snapshot is sent only when at least one top has been recorded. Otherwise
            // the first book event in Apply provides it.
            if (_tops.Count > 0) snapshot = Snapshot(RecordTime.Micros(_clock.GetUtcNow()));
        }
        if (snapshot is not null) PriceUpdated?.Invoke(snapshot);
        return Task.CompletedTask;
    }

    public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default) => Task.CompletedTask;

    public void Dispose() { }
}
