/*
 * Implements IEngineJournal with every Record method left empty, so worker, market, executor,
 * order and reconciliation records passed to it are dropped and nothing is kept.
 */
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Journal;

/// <summary>Discards everything.</summary>
public sealed class NullEngineJournal : IEngineJournal
{
    /// <summary>
    /// One shared instance can serve every caller, because the class holds no state.
    /// </summary>
    public static readonly NullEngineJournal Instance = new();

    public void RecordWorker(EngineWorker worker, EngineWorkerStatus status) { }
    public void RecordMarket(EngineWorker worker, EngineMarketStatus status) { }
    public void RecordExecutor(EngineExecutor executor, EngineExecutorStatus status) { }
    public void RecordOrder(EngineExecutor executor, EngineOrder order, EngineOrderStatus status) { }
    public void RecordReconciled(EngineExecutor executor, EngineOrder order) { }
}
