using System.Text.Json;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Tasks;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// Builds a task's workers from their scope, and rebuilds them from storage.
/// </summary>
public sealed class EngineWorkerFactory
{
    private readonly EngineWorkerContext _context;
    private readonly EngineCatalog _catalog;

    /// <summary>Wires the engine services and the strategy catalog the workers are built from.</summary>
    public EngineWorkerFactory(EngineWorkerContext context, EngineCatalog catalog)
    {
        _context = context;
        _catalog = catalog;
    }

    /// <summary>Builds a worker for a scope, stores it and registers it with its task.</summary>
    internal async Task<EngineWorker> CreateAsync(EngineTask task, EngineRunnerScope scope,
        long instrumentId, CancellationToken ct)
    {
        var worker = Build(task, scope);
        worker.InstrumentId = instrumentId;

        // The row is stored before Id is known, and the key the store returns becomes the worker's
        // Id.
        worker.Id = await _context.Store
            .AddWorkerAsync(StorageMapping.ToStored(worker), ct).ConfigureAwait(false);

        // Workers are keyed by market, so a second worker for the same market replaces the first
        // in this map.
        task.Workers[worker.MarketId] = worker;

        return worker;
    }

    /// <summary>Rebuilds a worker a run left behind; the caller starts it.</summary>
    internal async Task<EngineWorker> RestoreAsync(EngineTask task, StoredWorker row, CancellationToken ct)
    {
        // JSON that reads as null throws here, and malformed JSON throws from the deserializer.
        var scope = JsonSerializer.Deserialize(row.Scope, EngineJsonContext.Default.EngineRunnerScope)
            ?? throw new InvalidOperationException($"Worker {row.Id} has no scope");

        var worker = Build(task, scope);
        worker.Id = row.Id;
        worker.InstrumentId = row.MarketRowId;
        // Status is assigned directly rather than through SetStatus, so restoring does not
        // journal, save or start the finish.
        worker.Status = row.Status;
        worker.Reason = row.Reason;
        worker.Pnl = row.Pnl;
        worker.ClosedAt = row.ClosedAt;

        // registered before the executors are read: a run may have ended while this was offline, and a worker that finishes still calls OnWorkerFinished, which looks it up here.
        task.Workers[worker.MarketId] = worker;

        foreach (StoredExecutor stored in await _context.Store.LoadExecutorsAsync(row.Id, ct).ConfigureAwait(false))
            _context.Executors.Restore(worker, stored);

        // Settings are restored after the executors, from the row's stored JSON.
        worker.RestoreSetting(row.Setting);

        return worker;
    }

    /// <summary>Asks the strategy catalog for the worker a task's strategy runs.</summary>
    private EngineWorker Build(EngineTask task, EngineRunnerScope scope)
    {
        return _catalog.Build(task, scope, _context);
    }
}
