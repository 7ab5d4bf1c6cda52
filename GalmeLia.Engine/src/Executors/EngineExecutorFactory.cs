using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Executors;

/// <summary>
/// Registers a strategy executor and brings one back from the journal
/// </summary>
public sealed class EngineExecutorFactory(IEngineStore store)
{
    /// <summary>
    /// Registers the strategy executor on its worker, stores its row and starts it
    /// </summary>
    public async Task<EngineExecutor> RegisterAsync(EngineExecutorRole role, EngineExecutor executor, CancellationToken ct = default)
    {
        // Registered on the worker under its role, replacing any executor already in that slot.
        executor.Role = role;
        executor.Worker.Executors[role] = executor;

        executor.Id = await store
            .AddExecutorAsync(StorageMapping.ToStored(executor), ct)
            .ConfigureAwait(false);

        // Started only after the store has assigned the id, so every tag and save carries it.
        executor.Start();

        return executor;
    }

    /// <summary>
    /// Rebuilds a strategy executor from its stored row
    /// </summary>
    internal EngineExecutor Restore(EngineWorker worker, StoredExecutor row)
    {
        var executor = Build(worker, row);

        executor.Id = row.Id;
        executor.Role = row.Role;
        executor.CreatedAt = row.CreatedAt;
        // Set directly rather than through SetStatus, so restoring writes no journal row, no save
        // and no wake-up.
        executor.Status = row.Status;
        executor.Reason = row.Reason;

        // A first fill from the row. ReconcileAsync recomputes it from the stored trades.
        executor.Fill.Restore(row.AvgPriceMatched, row.SizeMatched);

        executor.RestoreSetting(row.Setting);

        worker.Executors[executor.Role] = executor;

        return executor;
    }

    // the stored type picks the subclass
    // its json setting is restored afterwards

    private static EngineExecutor Build(EngineWorker worker, StoredExecutor row)
    {
        if (row.Type is EngineExecutorType.Limit)
        {
            // The default setting is replaced by RestoreSetting right after Build.
            var executor = new LimitExecutor(worker, new EngineExecutorSetting())
            {
                MarketId = row.MarketId,
                RunnerId = row.RunnerId,

                Side = row.Side,
                Price = row.Price,
                Size = row.Size,

                // the reference is the bet's tag on the exchange
                OrderRef = EngineOrderRef.For(row.WorkerId, worker.TaskBase.Id),
                KeepInPlay = row.KeepInPlay
            };

            return executor;
        }

        // Only Limit rows can be restored; any other type throws.
        throw new ArgumentOutOfRangeException(nameof(row), row.Type, "Unsupported executor type");
    }
}
