/*
 * Attaches executors to their worker, either as new executors that are persisted and started, or
 * as executors rebuilt from stored rows. Register sets the role and adds the executor to the
 * worker's role map before the store assigns its Id, and only then starts it. Restore copies the
 * stored identity, status, fill and setting but does not start the executor. Each role holds one
 * executor, so a later one replaces an earlier one.
 */
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;

namespace GalmeLia.Engine.Executors;

public sealed class EngineExecutorFactory(IEngineStore store)
{
  public async Task<EngineExecutor> RegisterAsync(EngineExecutorRole role, EngineExecutor executor, CancellationToken ct = default)
  {
    executor.Role = role;
    executor.Worker.Executors[role] = executor;
    executor.Id = await store.AddExecutorAsync(executor.ToStored(), ct).ConfigureAwait(false);
    executor.Start();
    return executor;
  }

  internal EngineExecutor Restore(Workers.EngineWorker worker, StoredExecutor row)
  {
    var executor = Build(worker, row);
    executor.Id = row.Id;
    executor.Role = row.Role;
    executor.CreatedAt = row.CreatedAt;
    executor.Status = row.Status;
    executor.Reason = row.Reason;
    // Fill is loaded before RestoreSetting, so ApplyState can already see the matched amounts.
    executor.Fill.Restore(row.AvgPriceMatched, row.SizeMatched);
    executor.RestoreSetting(row.Setting);
    worker.Executors[executor.Role] = executor;
    return executor;
  }

  private static EngineExecutor Build(Workers.EngineWorker worker, StoredExecutor row) => row.Type switch
  {
    EngineExecutorType.Limit => new LimitExecutor(worker, new EngineExecutorSetting())
    {
      MarketId = row.MarketId,
      RunnerId = row.RunnerId,
      Side = row.Side,
      Price = row.Price,
      Size = row.Size,
      OrderRef = EngineOrderRef.For(row.WorkerId, worker.TaskBase.Id),
      KeepInPlay = row.KeepInPlay
    },
    _ => throw new ArgumentOutOfRangeException(nameof(row), row.Type, "Unsupported executor type")
  };
}
