/*
 * Keeps the engine's records in memory for a replay. Each Add call that returns an id draws it
 * from one shared counter, saved workers are kept by id, trades and actions are queued in arrival
 * order, and each load returns an empty list, so the engine starts with nothing to resume. HourRun
 * reads Workers once the run is over.
 */
using System.Collections.Concurrent;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;

namespace GalmeLia.Replay.Running;

/// <summary>
/// An engine store that keeps everything in memory.
///
/// A replay is a single process reading a tape, so a database buys it nothing.
/// Ids are a monotonic counter.
/// </summary>
public sealed class MemoryEngineStore : IEngineStore
{
  /// <summary>
  /// Keyed by the worker's Id, so saving the same worker again replaces its earlier entry.
  /// </summary>
  private readonly ConcurrentDictionary<long, StoredWorker> _workers = new();

  /// <summary>The workers the engine saved, in the order it created them.</summary>
  public IReadOnlyList<StoredWorker> Workers
    => _workers.Values.Where(w => w.Id > 0).OrderBy(w => w.Id).ToList();
  public ConcurrentQueue<StoredTrade> Trades { get; } = new();
  public ConcurrentQueue<StoredAction> Actions { get; } = new();

  /// <summary>
  /// Shared by every Add method, so ids are unique across kinds: a market saved first gets 1, and a
  /// worker added next gets 2.
  /// </summary>
  private long _sequence;

  public Task<long> SaveMarketAsync(StoredMarket market, CancellationToken ct = default)
    => Next();

  public Task<long> AddTaskAsync(StoredTask task, CancellationToken ct = default)
    => Next();

  public void SaveTask(StoredTask task) { }

  /// <summary>
  /// Hands out an id but stores nothing; the worker appears only once SaveWorker is called with it.
  /// </summary>
  public Task<long> AddWorkerAsync(StoredWorker worker, CancellationToken ct = default)
    => Next();

  /// <summary>
  /// A worker saved with an Id of 0 or below is kept here but left out of Workers.
  /// </summary>
  public void SaveWorker(StoredWorker worker) => _workers[worker.Id] = worker;

  public Task<long> AddExecutorAsync(StoredExecutor executor, CancellationToken ct = default)
    => Next();

  public void SaveExecutor(StoredExecutor executor) { }

  public Task<long> AddOrderAsync(StoredOrder order, CancellationToken ct = default)
    => Next();

  public void SaveOrder(StoredOrder order) { }

  public void AddTrade(StoredTrade trade) => Trades.Enqueue(trade);

  public void AddBook(StoredBook book) { }

  public void AddAction(StoredAction action) => Actions.Enqueue(action);

  // A replay starts empty — there is nothing to recover.
  public Task<IReadOnlyList<StoredTask>> LoadActiveTasksAsync(
    StockType stock, string account, CancellationToken ct = default)
    => Task.FromResult<IReadOnlyList<StoredTask>>([]);

  public Task<IReadOnlyList<StoredWorker>> LoadActiveWorkersAsync(
    long taskId, CancellationToken ct = default)
    => Task.FromResult<IReadOnlyList<StoredWorker>>([]);

  public Task<IReadOnlyList<StoredExecutor>> LoadExecutorsAsync(
    long workerId, CancellationToken ct = default)
    => Task.FromResult<IReadOnlyList<StoredExecutor>>([]);

  public Task<IReadOnlyList<StoredAction>> LoadActionsAsync(
    StockType stock, string account, int limit, CancellationToken ct = default)
    => Task.FromResult<IReadOnlyList<StoredAction>>([]);

  public Task<IReadOnlyList<StoredOrder>> LoadOrdersAsync(
    long executorId, CancellationToken ct = default)
    => Task.FromResult<IReadOnlyList<StoredOrder>>([]);

  /// <summary>
  /// Interlocked keeps ids distinct if calls arrive from several threads; the first id handed out
  /// is 1.
  /// </summary>
  private Task<long> Next() => Task.FromResult(Interlocked.Increment(ref _sequence));
}
