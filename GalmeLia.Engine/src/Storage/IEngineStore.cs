using GalmeLia.Stock;

namespace GalmeLia.Engine.Storage;

/// <summary>
/// Where the engine keeps its tasks, workers, executors, orders, trades, books and actions. The
/// Add calls return the id the store gave the row; the Save calls write a row that has one.
/// </summary>
public interface IEngineStore
{
    Task<long> SaveMarketAsync(StoredMarket market, CancellationToken ct = default);

    Task<long> AddTaskAsync(StoredTask task, CancellationToken ct = default);

    void SaveTask(StoredTask task);

    Task<long> AddWorkerAsync(StoredWorker worker, CancellationToken ct = default);

    void SaveWorker(StoredWorker worker);

    Task<long> AddExecutorAsync(StoredExecutor executor, CancellationToken ct = default);

    void SaveExecutor(StoredExecutor executor);

    Task<long> AddOrderAsync(StoredOrder order, CancellationToken ct = default);

    void SaveOrder(StoredOrder order);

    void AddTrade(StoredTrade trade);

    void AddBook(StoredBook book);

    void AddAction(StoredAction action);

    /// <summary>The tasks still active for this stock and account, to restore at start.</summary>
    Task<IReadOnlyList<StoredTask>> LoadActiveTasksAsync(StockType stock, string account, CancellationToken ct = default);

    Task<IReadOnlyList<StoredWorker>> LoadActiveWorkersAsync(long taskId, CancellationToken ct = default);

    Task<IReadOnlyList<StoredExecutor>> LoadExecutorsAsync(long workerId, CancellationToken ct = default);

    /// <summary>The newest actions of this stock and account, at most limit of them.</summary>
    Task<IReadOnlyList<StoredAction>> LoadActionsAsync(StockType stock, string account, int limit, CancellationToken ct = default);

    /// <summary>An executor's orders, each with its trades.</summary>
    Task<IReadOnlyList<StoredOrder>> LoadOrdersAsync(long executorId, CancellationToken ct = default);
}
