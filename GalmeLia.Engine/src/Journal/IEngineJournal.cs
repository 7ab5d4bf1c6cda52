using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Journal;

/// <summary>
/// Hears every status the engine's workers, executors and orders go through.
/// </summary>
public interface IEngineJournal
{
    void RecordWorker(EngineWorker worker, EngineWorkerStatus status);

    void RecordMarket(EngineWorker worker, EngineMarketStatus status);

    void RecordExecutor(EngineExecutor executor, EngineExecutorStatus status);

    void RecordOrder(EngineExecutor executor, EngineOrder order, EngineOrderStatus status);

    void RecordReconciled(EngineExecutor executor, EngineOrder order);
}
