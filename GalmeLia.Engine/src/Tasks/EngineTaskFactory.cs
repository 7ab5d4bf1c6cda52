using GalmeLia.Engine.Catalog;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// The single place an <see cref="EngineTask"/> is built: first execution
/// (<see cref="Create"/>) and restart (<see cref="Restore"/>) both come through here,
/// over one <see cref="EngineTaskContext"/>.
/// </summary>
internal sealed class EngineTaskFactory
{
    private readonly EngineTaskContext _context;
    private readonly EngineCatalog _catalog;

    public EngineTaskFactory(EngineTaskContext context, EngineCatalog catalog)
    {
        _context = context;
        _catalog = catalog;
    }

    public EngineTask Create(EngineTaskSetting setting)
        => _catalog.Create(_context, setting);

    public EngineTask Restore(StoredTask row)
    {
        // The stored type picks the setting class, and the catalog builds the task from that
        // setting.
        EngineTask task = _catalog.Restore(_context, row.Type, row.Setting);

        // Restore identity and lifecycle so a closed task reports its real
        // status, not a fresh newborn.
        task.Id = row.Id;
        task.Name = row.Name;
        task.DateCreated = row.DateCreated;
        // Assigned directly, not through SetStatus, so restoring does not save, log, cancel the
        // token or raise Finished.
        task.Status = row.Status;
        task.StopReason = row.StopReason;
        task.IsActive = row.IsActive;
        task.ClosedAt = row.ClosedAt;

        return task;
    }
}
