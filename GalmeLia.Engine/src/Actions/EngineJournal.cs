/*
 * Keeps a bounded, in-memory record of the statuses the engine's workers, executors and orders go
 * through. Each Record call builds an entry and hands it to Add. Worker and market entries are
 * built directly; executor, order and reconcile entries are built through Of. Add numbers, stamps
 * and queues each entry under a lock and drops the oldest once the count passes Capacity. Snapshot
 * copies the queue under the same lock, so a reader gets a consistent list while recording goes
 * on.
 */
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Orders;

namespace GalmeLia.Engine.Actions;

/// <summary>Which engine object a journal entry is about.</summary>
public enum EngineJournalKind
{
    Worker,
    Market,
    Executor,
    Order,
    /// <summary>
    /// Written by RecordReconciled, whose status is the order's own status rather than one passed
    /// in.
    /// </summary>
    Reconciled,
}

/// <summary>
/// One status the engine went through, in the order the engine made it (<see cref="Sequence"/>).
/// Status and Reason are the enum names.
/// </summary>
public sealed record EngineJournalEntry
{
    public long Sequence { get; init; }
    public DateTime Time { get; init; }
    public EngineJournalKind Kind { get; init; }
    public long TaskId { get; init; }
    public long WorkerId { get; init; }
    public long ExecutorId { get; init; }
    public long OrderId { get; init; }
    public EngineExecutorRole Role { get; init; }
    public string RunnerId { get; init; } = string.Empty;
    public StockSide Side { get; init; }
    public string? BetId { get; init; }
    public decimal Price { get; init; }
    public decimal Size { get; init; }
    public string Status { get; init; } = string.Empty;
    public string? Reason { get; init; }
    public string? Error { get; init; }
}

/// <summary>
/// A journal kept in memory for the app's views: the newest <see cref="Capacity"/> entries,
/// read with <see cref="Snapshot"/>.
/// </summary>
public sealed class EngineJournal(TimeProvider? clock = null) : IEngineJournal
{
    /// <summary>
    /// Once the journal is full, each new entry pushes out the oldest: the 5001st entry removes the
    /// first.
    /// </summary>
    public const int Capacity = 5000;

    private readonly TimeProvider _clock = clock ?? TimeProvider.System;
    private readonly Lock _lock = new();
    private readonly Queue<EngineJournalEntry> _entries = new();
    /// <summary>
    /// Never reset and not lowered by eviction, so after 10000 entries the oldest one held is
    /// numbered 5001.
    /// </summary>
    private long _sequence;

    /// <summary>The entries held, oldest first.</summary>
    public IReadOnlyList<EngineJournalEntry> Snapshot()
    {
        using (_lock.EnterScope()) return [.. _entries];
    }

    public void RecordWorker(EngineWorker worker, EngineWorkerStatus status) =>
        Add(new EngineJournalEntry
        {
            Kind = EngineJournalKind.Worker, TaskId = worker.TaskBase.Id, WorkerId = worker.Id,
            RunnerId = (worker.Scope as EngineRunnerScope)?.RunnerId ?? string.Empty,
            Status = status.ToString(), Reason = worker.Reason.ToString(),
        });

    public void RecordMarket(EngineWorker worker, EngineMarketStatus status) =>
        Add(new EngineJournalEntry
        {
            Kind = EngineJournalKind.Market, TaskId = worker.TaskBase.Id, WorkerId = worker.Id,
            RunnerId = (worker.Scope as EngineRunnerScope)?.RunnerId ?? string.Empty,
            Status = status.ToString(),
        });

    /// <summary>
    /// Price and Size are the executor's, replacing the zeros Of gives when no order is passed.
    /// </summary>
    public void RecordExecutor(EngineExecutor executor, EngineExecutorStatus status) =>
        Add(Of(executor, EngineJournalKind.Executor) with
        {
            Price = executor.Price, Size = executor.Size,
            Status = status.ToString(), Reason = executor.Reason.ToString(),
        });

    /// <summary>
    /// Price, Size, order id, bet id and error all come from the order through Of.
    /// </summary>
    public void RecordOrder(EngineExecutor executor, EngineOrder order, EngineOrderStatus status) =>
        Add(Of(executor, EngineJournalKind.Order, order) with { Status = status.ToString() });

    public void RecordReconciled(EngineExecutor executor, EngineOrder order) =>
        Add(Of(executor, EngineJournalKind.Reconciled, order) with { Status = order.Status.ToString() });

    /// <summary>
    /// Without an order, OrderId, Price and Size are zero, and BetId and Error are null.
    /// </summary>
    private static EngineJournalEntry Of(EngineExecutor executor, EngineJournalKind kind, EngineOrder? order = null) => new()
    {
        Kind = kind, TaskId = executor.Worker.TaskBase.Id, WorkerId = executor.Worker.Id,
        ExecutorId = executor.Id, Role = executor.Role, RunnerId = executor.RunnerId, Side = executor.Side,
        OrderId = order?.Id ?? 0, BetId = order?.BetId, Price = order?.Price ?? 0m, Size = order?.Size ?? 0m,
        Error = order?.Error,
    };

    private void Add(EngineJournalEntry entry)
    {
        using (_lock.EnterScope())
        {
            // Numbered and stamped under the lock, so sequence order is the order kept.
            _entries.Enqueue(entry with { Sequence = ++_sequence, Time = _clock.GetUtcNow().UtcDateTime });
            // One removal is enough: each Add enqueues a single entry, so the count exceeds
            // Capacity by one at most.
            if (_entries.Count > Capacity) _entries.Dequeue();
        }
    }
}
