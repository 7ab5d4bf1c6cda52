using System.Collections.Concurrent;
using GalmeLia.Engine;
using GalmeLia.Engine.Actions;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using Microsoft.Extensions.Logging.Abstractions;
using Polymarket.Engine;

namespace GalmeLia.Tests.Engine;

/// <summary>
/// A one-market venue for the engine tests: event e1, market m1, runners r1 and r2. Orders rest
/// until <see cref="Fill"/> matches them, or match at once when they cross the book.
/// </summary>
public sealed class TestVenue : IStock
{
    /// <summary>
    /// Keyed by venue order id; each placement, match or cancel stores a new update record under
    /// the id, so the stored value is always the order's latest state.
    /// </summary>
    private readonly ConcurrentDictionary<string, StockOrderUpdate> _orders = new();
    /// <summary>
    /// Ids come from Interlocked.Increment, so the first order accepted is "1", the next "2", and a
    /// test can target one by number, e.g. Fill("2", 5m). Refused placements return before the
    /// increment and use no id.
    /// </summary>
    private int _sequence;

    /// <summary>
    /// Copied into each market that Market builds and into each book snapshot, so a change shows up
    /// in later calls only, not in objects already handed out.
    /// </summary>
    public StockMarketState State { get; set; } = StockMarketState.Open;
    /// <summary>
    /// BestBack and BestLay price the r1 levels of Book and decide crossing in PlaceOrderAsync;
    /// with the defaults a back at 1.50 or lower crosses, and so does a lay at 1.52 or higher.
    /// </summary>
    public decimal BestBack { get; set; } = 1.52m;
    public decimal BestLay { get; set; } = 1.50m;
    /// <summary>A code the next placement is refused with.</summary>
    public string? RejectNext { get; set; }
    /// <summary>
    /// Every request is enqueued before the RejectNext check, so refused placements appear here
    /// too.
    /// </summary>
    public ConcurrentQueue<StockOrderRequest> Placed { get; } = new();
    public ConcurrentQueue<string> Cancelled { get; } = new();
    /// <summary>
    /// Sorted by the number parsed from the id, so "10" follows "9"; this depends on ids being the
    /// decimal values of _sequence.
    /// </summary>
    public IReadOnlyList<StockOrderUpdate> Orders => [.. _orders.Values.OrderBy(o => int.Parse(o.OrderId))];

    public StockType Type => StockType.Polymarket;
    public StockAccount? Account { get; } = new() { Address = "0xtest", Kind = "test" };
    public StockLink Link => StockLink.Up;
    /// <summary>
    /// Only PriceUpdated and OrderUpdated keep handlers; the other four events have empty
    /// accessors, so subscribing to them does nothing and they never fire.
    /// </summary>
    public event Action<StockPriceUpdate>? PriceUpdated;
    public event Action<StockOrderUpdate>? OrderUpdated;
    public event Action<StockFillUpdate>? FillUpdated { add { } remove { } }
    public event Action<IReadOnlyList<StockBalance>>? BalancesUpdated { add { } remove { } }
    public event Action<StockGameUpdate>? GameUpdated { add { } remove { } }
    public event Action<StockLink>? LinkChanged { add { } remove { } }

    /// <summary>
    /// Built fresh on each call; StartAt is in Unix milliseconds.
    /// </summary>
    private static StockEvent Event() => new() { Id = "e1", Name = "Home v Away", StartAt = 1_700_000_000_000 };

    private StockMarket Market(StockEvent stockEvent)
    {
        // A new market object on each call, carrying r1 and r2, with r2 given SortPriority 1.
        var market = new StockMarket(stockEvent) { Id = "m1", Name = "Match Odds", State = State };
        market.AddRunners([new StockRunner(market) { Id = "r1", Title = "Home" }, new StockRunner(market) { Id = "r2", Title = "Away", SortPriority = 1 }]);
        return market;
    }

    /// <summary>
    /// Only e1 and m1 are known; any other id yields null.
    /// </summary>
    public Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default) =>
        Task.FromResult<StockEvent?>(eventId == "e1" ? Event() : null);
    public Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockEvent?>(marketId == "m1" ? Event() : null);
    public Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockMarket>>([Market(stockEvent)]);
    public Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockMarket?>(marketId == "m1" ? Market(stockEvent) : null);

    /// <summary>Odds ladder: 1.01 to 3.00 in hundredths.</summary>
    public Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockLadder?>(new StockLadder(marketId, Enumerable.Range(101, 200).Select(i => i / 100m)));

    /// <summary>
    /// The marketId is ignored: the m1 snapshot is returned for any id.
    /// </summary>
    public Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult<StockPriceUpdate?>(Book());

    /// <summary>
    /// Only r1 has levels, 100 each side; r2 has no prices in the book.
    /// </summary>
    private StockPriceUpdate Book() => new()
    {
        MarketId = "m1", ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), IsSnapshot = true, State = State,
        Levels = [new() { RunnerId = "r1", Side = StockSide.Back, Price = BestBack, Size = 100 },
                  new() { RunnerId = "r1", Side = StockSide.Lay, Price = BestLay, Size = 100 }],
    };

    /// <summary>
    /// Pushes one snapshot synchronously to PriceUpdated handlers before returning, whatever ids
    /// are passed; no further price updates follow unless a test subscribes again.
    /// </summary>
    public Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        PriceUpdated?.Invoke(Book());
        return Task.CompletedTask;
    }

    /// <summary>
    /// Records the request, optionally refuses it, stores a Live order, then matches it in full
    /// when it crosses the book.
    /// </summary>
    public Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
    {
        Placed.Enqueue(request);
        // RejectNext is one-shot: it is cleared here, so only the next placement is refused, and
        // the refused result carries a code but no Order.
        if (RejectNext is { } code)
        {
            RejectNext = null;
            return Task.FromResult(new StockOrderResult { Reason = StockRejectReason.Refused, Code = code });
        }

        var order = new StockOrderUpdate
        {
            OrderId = Interlocked.Increment(ref _sequence).ToString(), CustomOrderId = request.CustomOrderId,
            MarketId = runner.Market.Id, RunnerId = runner.Id, Side = request.Side, Status = StockOrderStatus.Live,
            Price = request.Price, Size = request.Size, SizeRemaining = request.Size,
        };
        // Stored before the crossing check so that Match can look it up by id.
        _orders[order.OrderId] = order;
        // A back at or under the best lay, or a lay at or over the best back, matches in full at once.
        bool crosses = request.Side == StockSide.Back ? request.Price <= BestLay : request.Price >= BestBack;
        // A crossing match is returned in the result but not raised through OrderUpdated. Example:
        // a back at 1.50 against BestLay 1.50 crosses, and a size of 5 comes back Matched with
        // SizeRemaining 0.
        return Task.FromResult(new StockOrderResult { Order = crosses ? Match(order.OrderId, request.Size) : order });
    }

    /// <summary>Matches size of a resting order and pushes the change.</summary>
    public void Fill(string orderId, decimal size) => OrderUpdated?.Invoke(Match(orderId, size));

    /// <summary>
    /// Adds size to what is already matched (Size minus SizeRemaining) and appends one trade for
    /// the new size. Example: a resting 10 filled with 4 gives matched 4, remaining 6, Live, trade
    /// "n:4"; a further 6 gives matched 10, remaining 0, Matched, trade "n:10".
    /// </summary>
    private StockOrderUpdate Match(string orderId, decimal size)
    {
        // The dictionary indexer throws KeyNotFoundException for an id never placed.
        var held = _orders[orderId];
        var matched = held.Size - held.SizeRemaining + size;
        var update = new StockOrderUpdate
        {
            OrderId = held.OrderId, CustomOrderId = held.CustomOrderId, MarketId = held.MarketId, RunnerId = held.RunnerId,
            Side = held.Side, Price = held.Price, Size = held.Size, SizeRemaining = held.Size - matched,
            Status = matched >= held.Size ? StockOrderStatus.Matched : StockOrderStatus.Live,
            Trades = [.. held.Trades, new StockTradeUpdate { TradeId = $"{orderId}:{matched}", Side = held.Side, Price = held.Price, Size = size, MatchedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }],
        };
        // Replaces the held record, so the next Match starts from this matched amount.
        _orders[orderId] = update;
        return update;
    }

    /// <summary>
    /// Records the id, stores a Cancelled copy with SizeRemaining 0 and the trades kept, raises it
    /// through OrderUpdated and returns it.
    /// </summary>
    public Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        Cancelled.Enqueue(orderId);
        // Unknown ids throw here, whereas GetOrderAsync returns null for them.
        var held = _orders[orderId];
        var update = new StockOrderUpdate
        {
            OrderId = held.OrderId, CustomOrderId = held.CustomOrderId, MarketId = held.MarketId, RunnerId = held.RunnerId,
            Side = held.Side, Price = held.Price, Size = held.Size, SizeRemaining = 0, Status = StockOrderStatus.Cancelled, Trades = held.Trades,
        };
        _orders[orderId] = update;
        OrderUpdated?.Invoke(update);
        return Task.FromResult(new StockOrderResult { Order = update });
    }

    public Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default) =>
        Task.FromResult(_orders.GetValueOrDefault(orderId));
    /// <summary>
    /// Only Live orders, in numeric id order.
    /// </summary>
    public Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StockOrderUpdate>>([.. Orders.Where(o => o.Status == StockOrderStatus.Live)]);
    /// <summary>
    /// The marketId is ignored; every order ever placed is returned.
    /// </summary>
    public Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default) =>
        Task.FromResult(Orders);

    /// <summary>
    /// A new GUID as 32 hex digits without dashes.
    /// </summary>
    public string GetCustomOrderId() => Guid.NewGuid().ToString("N");
    /// <summary>
    /// Both Supports overloads report no capability.
    /// </summary>
    public bool Supports(StockCapability capability) => false;
    public bool Supports(StockOrderCapability capability) => false;
    public Task<bool> LoginAsync(CancellationToken ct = default) => Task.FromResult(true);
    public Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default) => Task.FromResult(new StockNodePage { Nodes = [] });
    /// <summary>
    /// The page holds only e1, whatever the filter.
    /// </summary>
    public Task<StockEventPage> GetEventsAsync(StockMarketFilter filter, CancellationToken ct = default) => Task.FromResult(new StockEventPage { Events = [Event()] });
    public Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default) => Task.FromResult<IReadOnlyList<StockTradedLevel>>([]);
    public Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default) => Task.FromResult<IReadOnlyList<StockPosition>>([]);
    public Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default) => Task.FromResult<IReadOnlyList<StockBalance>>([]);
    public Task SubscribeBalancesAsync(CancellationToken ct = default) => Task.CompletedTask;
    public Task<IReadOnlyList<Stock.Account.StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default) => Task.FromResult<IReadOnlyList<Stock.Account.StockTrade>>([]);
    public Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default) => Task.FromResult(StockRedeem.Of(StockRedeemStatus.NotSupported));
    public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default) => Task.CompletedTask;
    public void Dispose() { }
}

/// <summary>An engine store that keeps every row in memory, so a second host can restore from it.</summary>
public sealed class TestStore : IEngineStore
{
    /// <summary>
    /// One counter for every table and for SaveMarketAsync, so ids never repeat across kinds: a
    /// task, then a worker, then an executor get 1, 2 and 3.
    /// </summary>
    private long _sequence;
    public ConcurrentDictionary<long, StoredTask> Tasks { get; } = new();
    public ConcurrentDictionary<long, StoredWorker> Workers { get; } = new();
    public ConcurrentDictionary<long, StoredExecutor> Executors { get; } = new();
    public ConcurrentDictionary<long, StoredOrder> Orders { get; } = new();
    public ConcurrentQueue<StoredTrade> Trades { get; } = new();
    public ConcurrentQueue<StoredAction> Actions { get; } = new();

    /// <summary>
    /// Draws an id, stores the row built for that id, and returns the id already completed.
    /// </summary>
    private Task<long> Next<T>(ConcurrentDictionary<long, T> rows, Func<long, T> row)
    {
        var id = Interlocked.Increment(ref _sequence);
        rows[id] = row(id);
        return Task.FromResult(id);
    }

    /// <summary>
    /// A market with a positive id keeps it; otherwise a new id is drawn, but the market itself is
    /// not stored.
    /// </summary>
    public Task<long> SaveMarketAsync(StoredMarket market, CancellationToken ct = default) => Task.FromResult(market.Id > 0 ? market.Id : Interlocked.Increment(ref _sequence));
    public Task<long> AddTaskAsync(StoredTask task, CancellationToken ct = default) => Next(Tasks, id => task with { Id = id });
    /// <summary>
    /// Save methods overwrite by Id, so a row saved without a prior Add is inserted under whatever
    /// Id it carries.
    /// </summary>
    public void SaveTask(StoredTask task) => Tasks[task.Id] = task;
    /// <summary>While set, adding a worker row waits for it; Waiting is set once one waits.</summary>
    public TaskCompletionSource? Hold { get; set; }
    /// <summary>
    /// RunContinuationsAsynchronously keeps the test code awaiting Waiting from running inline
    /// inside AddWorkerAsync. It is never reset, so once set it stays complete.
    /// </summary>
    public TaskCompletionSource Waiting { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public async Task<long> AddWorkerAsync(StoredWorker worker, CancellationToken ct = default)
    {
        // Signals before blocking so the test knows a worker add is parked; completing the held
        // source releases it.
        if (Hold is { } hold) { Waiting.TrySetResult(); await hold.Task; }
        return await Next(Workers, id => worker with { Id = id });
    }
    public void SaveWorker(StoredWorker worker) => Workers[worker.Id] = worker;
    public Task<long> AddExecutorAsync(StoredExecutor executor, CancellationToken ct = default) => Next(Executors, id => executor with { Id = id });
    public void SaveExecutor(StoredExecutor executor) => Executors[executor.Id] = executor;
    public Task<long> AddOrderAsync(StoredOrder order, CancellationToken ct = default) => Next(Orders, id => order with { Id = id });
    public void SaveOrder(StoredOrder order) => Orders[order.Id] = order;
    public void AddTrade(StoredTrade trade) => Trades.Enqueue(trade);
    /// <summary>
    /// Books are discarded.
    /// </summary>
    public void AddBook(StoredBook book) { }
    public void AddAction(StoredAction action) => Actions.Enqueue(action);

    public Task<IReadOnlyList<StoredTask>> LoadActiveTasksAsync(StockType stock, string account, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredTask>>([.. Tasks.Values.Where(t => t.IsActive && t.Stock == stock && t.Account == account)]);
    public Task<IReadOnlyList<StoredWorker>> LoadActiveWorkersAsync(long taskId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredWorker>>([.. Workers.Values.Where(w => w.TaskId == taskId && w.IsActive)]);
    public Task<IReadOnlyList<StoredExecutor>> LoadExecutorsAsync(long workerId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredExecutor>>([.. Executors.Values.Where(e => e.WorkerId == workerId)]);
    /// <summary>
    /// Ignores stock and account and returns the first limit actions in the order they were added.
    /// </summary>
    public Task<IReadOnlyList<StoredAction>> LoadActionsAsync(StockType stock, string account, int limit, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredAction>>([.. Actions.Take(limit)]);
    /// <summary>
    /// Each order is copied with the trades whose OrderId matches it attached.
    /// </summary>
    public Task<IReadOnlyList<StoredOrder>> LoadOrdersAsync(long executorId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredOrder>>([.. Orders.Values.Where(o => o.ExecutorId == executorId)
            .Select(o => o with { Trades = [.. Trades.Where(t => t.OrderId == o.Id)] })]);
}

/// <summary>Scores the test publishes, as the app's score feed does.</summary>
public sealed class TestScores : IEngineScores
{
    /// <summary>
    /// Holds the latest score per market id; a later publish replaces the earlier one.
    /// </summary>
    private readonly ConcurrentDictionary<string, EngineScore> _latest = new();
    public event Action<EngineScore>? Changed;
    public EngineScore? Latest(string marketId) => _latest.GetValueOrDefault(marketId);
    public void Publish(EngineScore score)
    {
        // Stored before Changed is raised, so a handler calling Latest sees the new score.
        _latest[score.MarketId] = score;
        Changed?.Invoke(score);
    }
}

/// <summary>
/// Keeps only rejection reasons; placements are ignored.
/// </summary>
public sealed class TestNotifier : IEngineNotifier
{
    public ConcurrentQueue<string> Rejected { get; } = new();
    public void OrderPlaced(EngineExecutor executor, EngineOrder order) { }
    public void OrderRejected(EngineExecutor executor, EngineOrder order, string reason) => Rejected.Enqueue(reason);
}

/// <summary>The engine as the program builds it: one market cache and score feed, the Polymarket tasks registered.</summary>
public sealed class TestEngine : IAsyncDisposable
{
    /// <summary>
    /// Property initializers run before this body, so Scores, Journal and Notifier already exist
    /// when passed to the runtime and host.
    /// </summary>
    public TestEngine(IStock venue, TestStore store)
    {
        Venue = venue;
        Store = store;
        Runtime = new EngineRuntime(TimeProvider.System, new EngineActivity(), new StockMarketManager(venue, NullLogger.Instance)) { Scores = Scores };
        // The host gets the venue's own type, the Polymarket currency, and the default catalog
        // with the Polymarket tasks registered on it.
        Host = new EngineHost(venue, venue.Type, store, Journal, Notifier, Currency.Polymarket, NullLogger.Instance, Runtime,
            PolymarketEngine.Register(EngineCatalog.CreateDefault()));
    }

    public IStock Venue { get; }
    public TestStore Store { get; }
    public TestScores Scores { get; } = new();
    public EngineJournal Journal { get; } = new();
    public TestNotifier Notifier { get; } = new();
    public EngineRuntime Runtime { get; }
    public EngineHost Host { get; }

    /// <summary>Waits until the engine has nothing left in flight.</summary>
    public Task IdleAsync() => Runtime.Activity.WhenIdleAsync().WaitAsync(TimeSpan.FromSeconds(10));

    /// <summary>Waits for a condition the engine reaches on its own clock, e.g. after a market poll.</summary>
    public static async Task UntilAsync(Func<bool> done, int seconds = 15)
    {
        // The condition is checked first, so one already true returns at once; otherwise it polls
        // every 50 ms until the deadline passes, then throws TimeoutException.
        for (var end = DateTime.UtcNow.AddSeconds(seconds); !done(); await Task.Delay(50))
            if (DateTime.UtcNow > end) throw new TimeoutException("The engine did not get there in time");
    }

    /// <summary>
    /// Only the host is disposed; the venue and store are left to the test.
    /// </summary>
    public ValueTask DisposeAsync() => Host.DisposeAsync();
}
