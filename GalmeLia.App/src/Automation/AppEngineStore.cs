using System.Collections.Concurrent;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;

namespace GalmeLia.App.Automation;

/// <summary>
/// The engine's rows for the app's session, kept in memory: tasks, workers, executors and orders by
/// id, trades, books and actions in arrival order. One store serves one engine host, so every row
/// belongs to its stock and account.
/// </summary>
public sealed class AppEngineStore : IEngineStore
{
    /// <summary>
    /// Caps the trade and action queues: once a queue holds more than 10,000 rows, its oldest rows
    /// are dropped.
    /// </summary>
    private const int MaxRows = 10_000;

    private readonly ConcurrentDictionary<long, StoredTask> _tasks = new();
    private readonly ConcurrentDictionary<long, StoredWorker> _workers = new();
    private readonly ConcurrentDictionary<long, StoredExecutor> _executors = new();
    private readonly ConcurrentDictionary<long, StoredOrder> _orders = new();
    private readonly ConcurrentQueue<StoredTrade> _trades = new();
    private readonly ConcurrentQueue<StoredAction> _actions = new();
    /// <summary>
    /// One counter draws the ids of markets, tasks, workers, executors, orders and actions, so an
    /// id is unique across all kinds and rises in creation order.
    /// </summary>
    private long _sequence;

    /// <summary>
    /// The market itself is not kept; the call only draws an id from the sequence.
    /// </summary>
    public Task<long> SaveMarketAsync(StoredMarket market, CancellationToken ct = default) => Next();

    public async Task<long> AddTaskAsync(StoredTask task, CancellationToken ct = default)
    {
        var id = await Next();
        _tasks[id] = task with { Id = id };
        return id;
    }

    /// <summary>
    /// Replaces the row under its Id. An Id that was never added is inserted as a new row.
    /// </summary>
    public void SaveTask(StoredTask task) => _tasks[task.Id] = task;

    public async Task<long> AddWorkerAsync(StoredWorker worker, CancellationToken ct = default)
    {
        var id = await Next();
        _workers[id] = worker with { Id = id };
        return id;
    }

    public void SaveWorker(StoredWorker worker) => _workers[worker.Id] = worker;

    public async Task<long> AddExecutorAsync(StoredExecutor executor, CancellationToken ct = default)
    {
        var id = await Next();
        _executors[id] = executor with { Id = id };
        return id;
    }

    public void SaveExecutor(StoredExecutor executor) => _executors[executor.Id] = executor;

    public async Task<long> AddOrderAsync(StoredOrder order, CancellationToken ct = default)
    {
        var id = await Next();
        _orders[id] = order with { Id = id };
        return id;
    }

    public void SaveOrder(StoredOrder order) => _orders[order.Id] = order;

    public void AddTrade(StoredTrade trade) => Add(_trades, trade);

    public void AddBook(StoredBook book)
    {
        // Book snapshots feed replays, which the live app does not record.
    }

    /// <summary>
    /// Actions draw their ids from the same sequence as tasks and orders.
    /// </summary>
    public void AddAction(StoredAction action) => Add(_actions, action with { Id = Interlocked.Increment(ref _sequence) });

    public Task<IReadOnlyList<StoredTask>> LoadActiveTasksAsync(StockType stock, string account, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredTask>>(_tasks.Values
            .Where(t => t.IsActive && t.Stock == stock && t.Account == account).OrderBy(t => t.Id).ToList());

    public Task<IReadOnlyList<StoredWorker>> LoadActiveWorkersAsync(long taskId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredWorker>>(_workers.Values
            .Where(w => w.TaskId == taskId && w.IsActive).OrderBy(w => w.Id).ToList());

    public Task<IReadOnlyList<StoredExecutor>> LoadExecutorsAsync(long workerId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredExecutor>>(_executors.Values
            .Where(e => e.WorkerId == workerId).OrderBy(e => e.Id).ToList());

    /// <summary>
    /// Newest first, cut to limit. Stock and account are not filtered because one store serves one
    /// host.
    /// </summary>
    public Task<IReadOnlyList<StoredAction>> LoadActionsAsync(StockType stock, string account, int limit, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredAction>>(_actions.Reverse().Take(limit).ToList());

    public Task<IReadOnlyList<StoredOrder>> LoadOrdersAsync(long executorId, CancellationToken ct = default) =>
        Task.FromResult<IReadOnlyList<StoredOrder>>(_orders.Values
            .Where(o => o.ExecutorId == executorId).OrderBy(o => o.Id)
            .Select(o => o with { Trades = _trades.Where(t => t.OrderId == o.Id).ToList() }).ToList());

    private Task<long> Next() => Task.FromResult(Interlocked.Increment(ref _sequence));

    private static void Add<T>(ConcurrentQueue<T> queue, T row)
    {
        queue.Enqueue(row);
        while (queue.Count > MaxRows) queue.TryDequeue(out _);
    }
}
