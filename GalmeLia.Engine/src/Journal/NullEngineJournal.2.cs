/*
 * Implements the engine journal with methods that do nothing, for places that need a journal but
 * record nothing; the shared Instance avoids creating one per use.
 */
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Journal;

public sealed class NullEngineJournal : IEngineJournal
{
    public static readonly NullEngineJournal Instance = new();

    public void RecordWorker(EngineWorker worker, EngineWorkerStatus status)
    {
    }

    public void RecordMarket(EngineWorker worker, EngineMarketStatus status)
    {
    }

    public void RecordExecutor(EngineExecutor executor, EngineExecutorStatus status)
    {
    }

    public void RecordOrder(EngineExecutor executor, EngineOrder order, EngineOrderStatus status)
    {
    }

    public void RecordReconciled(EngineExecutor executor, EngineOrder order)
    {
    }
}
