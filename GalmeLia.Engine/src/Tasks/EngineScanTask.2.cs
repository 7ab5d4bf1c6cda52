using GalmeLia.Engine.Runtime;
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Repeating task: a schedule scans for work and opens workers; the task ends (or
/// not) on its own criteria.
/// </summary>
public abstract class EngineScanTask<TS>(EngineTaskContext context, TS settings) :
    EngineTask<TS>(context,
                   settings)
    where TS : EngineTaskSetting
{
    private EngineSchedule? _schedule;

    /// <summary>Settle is the task's own criterion.</summary>
    protected override bool EndsWithWorkers => false;

    /// <summary>
    /// The default scan runs every 10 seconds; subclasses may shorten or lengthen it.
    /// </summary>
    protected virtual TimeSpan ScanPeriod => TimeSpan.FromSeconds(10);

    protected internal override Task LaunchAsync(EngineHost host, CancellationToken ct)
    {
        // The schedule runs under the task's own token, so settling or a host shutdown stops
        // scanning.
        _schedule = new EngineSchedule(Context.Runtime,
                                          ScanPeriod,
                                          token => ScanAsync(host, token),
                                          Context.Logger,
                                          TaskTokenSource.Token);
        // Disposing on cancellation releases the schedule even if the token fired before it
        // started.
        TaskTokenSource.Token.Register(() => _schedule?.Dispose());
        return Task.CompletedTask;
    }

    /// <summary>Find work and open workers; set a task status to complete or cancel.</summary>
    protected abstract Task ScanAsync(EngineHost host, CancellationToken ct);
}
