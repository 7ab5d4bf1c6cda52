using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Storage;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Infrastructure for work the engine runs: workers, cancellation, finish-once, and a
/// completion event. The shape of the use case is the subclass's business.
/// </summary>
public abstract class EngineTask
{
    protected EngineTask(EngineTaskContext context)
    {
        Context = context;
        // Taken from the runtime clock; Restore overwrites it with the stored value.
        DateCreated = context.Runtime.UtcNow;
    }

    // ---- identity / lifecycle ----

    public long Id { get; set; }
    public DateTime DateCreated { get; set; }

    /// <summary>
    /// User-given label shown in task lists. Optional (empty when the caller didn't name it) and
    /// deliberately NOT identity — <see cref="Id"/> is the identity. Not validated for uniqueness:
    /// duplicates are harmless, the Id still tells two same-named tasks apart.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public EngineTaskStatus Status { get; set; }
    public EngineTaskStopReason StopReason { get; set; }
    /// <summary>
    /// Starts true; SetStatus clears it when the task reaches a finished status.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public DateTime? ClosedAt { get; set; }

    /// <summary>
    /// Keys are compared ordinally, so two keys that differ only in case are two workers.
    /// </summary>
    public ConcurrentDictionary<string, EngineWorker> Workers { get; }
        = new ConcurrentDictionary<string, EngineWorker>(StringComparer.Ordinal);

    public CancellationTokenSource TaskTokenSource { get; } = new CancellationTokenSource();

    /// <summary>The broker account, provided via the context.</summary>
    public IStock Stock => Context.Stock;

    protected internal EngineTaskContext Context { get; }
    public abstract EngineTaskType Type { get; }

    /// <summary>
    /// The setting serializer OWNED by the instance, so the engine serializes generically.
    /// </summary>
    public abstract string SerializeSetting();

    protected internal abstract Task LaunchAsync(EngineHost host, CancellationToken ct);

    /// <summary>
    /// Raised when one of this task's workers finishes.
    /// </summary>
    internal event Action<EngineWorker>? WorkerFinished;

    /// <summary>
    /// Whether this task ends with its workers — the normal answer, settle on the last
    /// worker that finishes — or must never settle that way at all. A watcher carries no
    /// workers, so under the normal rule it would begin life already finished; it recreates
    /// itself by definition and its end comes from stopping, not from emptiness.
    /// </summary>
    protected virtual bool EndsWithWorkers => true;

    /// <summary>
    /// Open a worker through the host. Null = no worker was opened; see
    /// <see cref="EngineHost.OpenWorkerAsync"/>.
    /// </summary>
    protected Task<EngineWorker?> OpenWorkerAsync(EngineHost host, Stock.Markets.StockMarket market, EngineRunnerScope scope, CancellationToken ct)
        => host.OpenWorkerAsync(this, market, scope, ct);

    internal event Action<EngineTask>? Finished;

    public async Task CancelAsync()
    {
        // Set first, so a worker that settles the task during the loop below sees UserStopped,
        // which is also what lets a watcher settle.
        StopReason = EngineTaskStopReason.UserStopped;

        // A task with nothing to cancel is Cancelled on the spot.
        // A watcher falls here too, for as long as its first scan has not launched anything.
        if (Workers.IsEmpty)
        {
            SetStatus(EngineTaskStatus.Cancelled, EngineTaskStopReason.UserStopped);
            return;
        }

        // Await each worker's cancel to completion before moving on, so the last one to cancel
        // settles the task only AFTER it has itself cancelled its executors.
        foreach (EngineWorker w in Workers.Values.ToList())
            await w.CancelAsync().ConfigureAwait(false);
    }

    /// <summary>Guards the check and change of the status in SetStatus.</summary>
    private readonly object _statusLock = new();

    public void SetStatus(EngineTaskStatus status, EngineTaskStopReason reason)
    {
        lock (_statusLock)
        {
            if (Status == status || Status.IsFinished()) return;       // no-op, or never leave a terminal state

            Status = status;
            StopReason = reason;
        }
        
        if (status.IsFinished())
        {
            IsActive = false;
            ClosedAt = Context.Runtime.UtcNow;
        }

        // The save is attempted before the token is cancelled and Finished is raised, so listeners
        // come after the terminal state is written.
        SaveState();
        Context.Logger.LogInformation("[{TaskId}] task {Status} {Reason}", Id, status, reason);

        if (status.IsFinished())
        {
            // Cancelling the token stops whatever is tied to it, such as a watcher's schedule,
            // before Finished fires.
            TaskTokenSource.Cancel();
            Finished?.Invoke(this);
        }
    }

    internal void OnWorkerFinished(EngineWorker worker)
    {
        // Listeners see the worker before Settle can finish the task and raise Finished.
        WorkerFinished?.Invoke(worker);
        Settle();
    }

    // Terminal stays terminal, and the task settles only once every worker has finished.
    internal void Settle()
    {
        if (Status.IsFinished() || Workers.Values.Any(w => !w.Status.IsFinished()))
            return;

        // A watcher settles only after a user stop; otherwise it stays open whether or not it has
        // finished workers.
        if (!EndsWithWorkers && StopReason != EngineTaskStopReason.UserStopped) return;

        // A task that never started anything cannot complete; it is settled as Failed.
        if (Workers.IsEmpty)
        {
            // A task with no workers settles as Failed with reason Error, whatever StopReason
            // says.
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.Error);
            return;
        }

        // One completed worker completes the task; example: one Completed and two Failed give
        // Completed. Otherwise all Cancelled gives Cancelled and any other mix Failed, with an
        // Unset reason turned into Error.
        if (Workers.Values.Any(w => w.Status.IsCompleted()))
            SetStatus(EngineTaskStatus.Completed, StopReason);
        else
            SetStatus(Workers.Values.All(w => w.Status == EngineWorkerStatus.Cancelled)
                ? EngineTaskStatus.Cancelled : EngineTaskStatus.Failed,
                StopReason == EngineTaskStopReason.Unset ? EngineTaskStopReason.Error : StopReason);
    }

    /// <summary>
    /// Graceful shutdown: stop this task's workers in place — no status change, no re-place — so a
    /// restart leaves them live in the store and the next start can reattach them. Unlike a user
    /// Cancel. Task-agnostic: Workers belongs to the base, so this serves any EngineTask.
    /// </summary>
    internal void Halt()
    {
        // Workers are halted before the token is cancelled, and no status is written, so the
        // stored rows stay as they were.
        foreach (var w in Workers.Values) w.Halt();
        TaskTokenSource.Cancel();
    }

    protected void SaveState()
    {
        try
        {
            // Storage errors are logged and swallowed, so a failed save never interrupts a status
            // change.
            Context.Store.SaveTask(StorageMapping.ToStored(this));
        }
        catch (Exception ex)
        {
            Context.Logger.LogError(ex, "[{TaskId}] task could not be stored", Id);
        }
    }
}
