using GalmeLia.Engine.Runtime;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// The shared machinery of a watcher: a task that carries NO workers of its own but
/// re-reads some external state on a schedule and launches handlers for what it finds.
///
/// This exists because <see cref="EngineTask.Settle"/> ends a task on the last worker
/// that finishes, so a task with no workers would begin life already "finished", and a
/// watcher recreates itself by definition.
///
/// The owning layer supplies the one question that is genuinely its own: what to scan, and
/// what to do about it.
/// </summary>
public abstract class EngineScanTask<TS> : EngineTask<TS> where TS : EngineTaskSetting
{
    /// <summary>
    /// Null until LaunchAsync runs, which is why the dispose callback uses ?.
    /// </summary>
    private EngineSchedule _schedule;

    protected EngineScanTask(EngineTaskContext context, TS settings) : base(context, settings) { }

    /// <summary>How long to wait between two scans. Default ten seconds.</summary>
    protected virtual TimeSpan ScanPeriod => TimeSpan.FromSeconds(10);

    /// <summary>
    /// What to look for and what to launch — the subclass's own question. Runs on the
    /// schedule.
    /// </summary>
    protected abstract Task ScanAsync(EngineHost host, CancellationToken ct);

    /// <summary>
    /// False makes Settle skip last-worker settlement unless the user stopped the task.
    /// </summary>
    protected override bool EndsWithWorkers => false;

    // No workers means no last-worker settlement — which is exactly the point of a watcher.
    protected internal override Task LaunchAsync(EngineHost host, CancellationToken ct)
    {
        // The schedule runs on the task's own token, so scans stop once the task finishes or is
        // halted.
        _schedule = new EngineSchedule(Context.Runtime, ScanPeriod,
            token => ScanAsync(host, token), Context.Logger, TaskTokenSource.Token);

        // The schedule is disposed when the task's token is cancelled.
        TaskTokenSource.Token.Register(() => _schedule?.Dispose());

        // Returns at once: launching only starts the schedule, and the scans happen later on it.
        return Task.CompletedTask;
    }
}
