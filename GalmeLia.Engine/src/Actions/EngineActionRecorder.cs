using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Journal;
using GalmeLia.Engine.Markets;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Orders;
using Microsoft.Extensions.Logging;

namespace GalmeLia.Engine.Actions;

/// <summary>
/// The journal the engine's workers write to: it passes every record on to the given journal and
/// stores it as a <see cref="StoredAction"/> row, with the prices, order, executor and position of
/// that moment.
/// </summary>
public sealed class EngineActionRecorder(IEngineStore store, IEngineJournal journal, EngineRuntime runtime, ILogger logger)
    : IEngineJournal
{
    public void RecordWorker(EngineWorker worker, EngineWorkerStatus status)
    {
        journal.RecordWorker(worker, status);
        Store(Row(worker, Kind("Worker", status.ToString()), (worker.Scope as EngineRunnerScope)?.RunnerId ?? string.Empty));
    }

    public void RecordMarket(EngineWorker worker, EngineMarketStatus status)
    {
        journal.RecordMarket(worker, status);
        Store(Row(worker, Kind("Market", status.ToString()), (worker.Scope as EngineRunnerScope)?.RunnerId ?? string.Empty));
    }

    public void RecordExecutor(EngineExecutor executor, EngineExecutorStatus status)
    {
        journal.RecordExecutor(executor, status);
        Store(Row(executor, Kind("Executor", status.ToString())));
    }

    public void RecordOrder(EngineExecutor executor, EngineOrder order, EngineOrderStatus status)
    {
        journal.RecordOrder(executor, order, status);
        Store(Row(executor, Kind("Order", status.ToString()), order, status));
    }

    public void RecordReconciled(EngineExecutor executor, EngineOrder order)
    {
        journal.RecordReconciled(executor, order);
        Store(Row(executor, EngineActionType.OrderReconciled, order, order.Status));
    }

    /// <summary>A section and a status name as the action of that name; Unknown when there is none.</summary>
    private static EngineActionType Kind(string section, string status) =>
        Enum.TryParse(section + status, out EngineActionType kind) ? kind : EngineActionType.Unknown;

    private StoredAction Row(EngineWorker worker, EngineActionType kind, string runnerId)
    {
        // The runner's position is read from the matched trades of its orders: stake and the
        // value it pays out, per side.
        decimal backStake = 0, backValue = 0, layStake = 0, layValue = 0;
        var runner = runtime.Markets.GetMarket(worker.MarketId)?.Runner(runnerId);
        foreach (var trade in runner?.Orders.SelectMany(o => o.Trades) ?? [])
        {
            if (trade.Side == StockSide.Back) { backStake += trade.Size; backValue += trade.Size * trade.Price; }
            else { layStake += trade.Size; layValue += trade.Size * trade.Price; }
        }

        return new StoredAction
        {
            Time = runtime.NowMilliseconds,
            StockMarketId = worker.InstrumentId,
            WorkerId = worker.Id,
            TaskId = worker.TaskBase.Id,
            RunnerId = runnerId,
            ActionType = (int)kind,
            MarketState = (int)worker.MarketStatus,
            Back = worker.PriceUpdate.BackPrice,
            Lay = worker.PriceUpdate.LayPrice,
            PosBackStake = backStake,
            PosBackValue = backValue,
            PosLayStake = layStake,
            PosLayValue = layValue,
        };
    }

    private StoredAction Row(EngineExecutor executor, EngineActionType kind, EngineOrder? order = null,
        EngineOrderStatus? status = null) =>
        Row(executor.Worker, kind, executor.RunnerId) with
        {
            ExecutorId = executor.Id,
            Role = (int)executor.Role,
            Kind = (int)executor.Type,
            Reason = (int)executor.Reason,
            Side = (int)executor.Side,
            ExecutorPrice = executor.Price,
            ExecutorSize = executor.Size,
            FillMatched = executor.Fill.SizeMatched,
            FillAvgPrice = executor.Fill.AvgPriceMatched,
            OrderId = order?.Id,
            OrderPrice = order?.Price,
            OrderSize = order?.Size,
            OrderStatus = (int?)status,
        };

    private void Store(StoredAction action)
    {
        // A failed write is only logged: recording must never stop the engine.
        try { store.AddAction(action); }
        catch (Exception ex) { logger.LogWarning(ex, "[Engine] Action {Kind} could not be stored", (EngineActionType)action.ActionType); }
    }
}
