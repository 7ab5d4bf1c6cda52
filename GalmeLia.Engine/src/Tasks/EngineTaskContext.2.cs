using GalmeLia.Api;
using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;

using Microsoft.Extensions.Logging;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Everything a task and its predetermined workers need.
/// </summary>
public sealed record EngineTaskContext(IStock Stock,
                                       StockType StockType,
                                       string Account,
                                       IEngineStore Store,
                                       ILogger Logger,
                                       EngineRuntime Runtime);

/// <summary>
/// Builds tasks with every dependency filled in — by the catalog; restore
/// additionally reapplies row identity. Launching the task (creating its
/// predetermined workers) belongs to the owning host — see EngineTask.LaunchAsync.
/// </summary>
internal sealed class EngineTaskFactory(EngineTaskContext context,
                                        EngineCatalog catalog)
{
    /// <summary>
    /// The catalog picks the concrete task type from the setting.
    /// </summary>
    public EngineTask Create(EngineTaskSetting setting)
    {
        return catalog.Create(context, setting);
    }

    /// <summary>Rebuilds a task from its persisted row for host startup.</summary>
    public EngineTask Restore(StoredTask row)
    {
        // The catalog rebuilds the task from its type and setting JSON; the row's saved fields
        // then overwrite what the constructor set.
        var task = catalog.Restore(context, row.Type, row.Setting);
        task.Id = row.Id;
        task.Name = row.Name;
        task.DateCreated = row.DateCreated;
        // Status is assigned directly instead of through SetStatus, so a restore does not save,
        // log or fire Finished.
        task.Status = row.Status;
        task.StopReason = row.StopReason;
        task.IsActive = row.IsActive;
        task.ClosedAt = row.ClosedAt;
        return task;
    }
}
