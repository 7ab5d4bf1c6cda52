using System.Collections.Concurrent;

using Microsoft.Extensions.Logging;

using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Lifecycle:
///   1. Host.OpenTaskAsync → task.LaunchAsync launches the task's predetermined
///      workers (none for open-ended tasks)
///   2. OpenWorkerAsync attaches each worker through the host
///   3. worker finished → task.OnWorkerFinished → task.Settle
///      → task.SetStatus → Finished
/// </summary>
public abstract class EngineTask
{
    protected EngineTask(EngineTaskContext context)
    {
        Context = context;
        DateCreated = context.Runtime.UtcNow;
    }

    public long Id
    {
        get;
        set;

    }

    public string Name
    {
        get;
        set;
    } = string.Empty;

    /// <summary>
    /// False once the task has finished, i.e. whether this task survives an
    /// engine restart.
    /// </summary>
    public bool IsActive
    {
        get;
        set;
    } = true;

    public abstract EngineTaskType Type
    {
        get;
    }

    /// <summary>
    /// Ordinal keys, so worker ids match exactly regardless of culture or case.
    /// </summary>
    public ConcurrentDictionary<string, EngineWorker> Workers
    {
        get;
    } = new(StringComparer.Ordinal);

    public DateTime DateCreated
    {
        get;
        set;
    }

    public EngineTaskStatus Status
    {
        get;
        set;

    }

    public EngineTaskStopReason StopReason
    {
        get;
        set;
    }

    public DateTime? ClosedAt
    {
        get;
        set;
    }

    /// <summary>
    /// Per-task cancellation. Fires when the task settles or the host shuts down.
    /// </summary>
    public CancellationTokenSource TaskTokenSource
    {
        get;
    } = new();

    public GalmeLia.Stock.IStock Stock
    {
        get
        {
            return Context.Stock;
        }
    }

    /// <summary>Set at construction.</summary>
    protected internal EngineTaskContext Context
    {
        get;
    }

    /// <summary>A worker's handler for this task, if it owns one.</summary>
    internal event Action<EngineWorker>? WorkerFinished;

    /// <summary>The host's removal handler for this (stopped) task.</summary>
    internal event Action<EngineTask>? Finished;

    /// <summary>Every task except the open-ended collector ends when its workers end.</summary>
    protected virtual bool EndsWithWorkers => true;

    /// <summary>
    /// Opens a worker for this task through the host.
    /// </summary>
    protected Task<EngineWorker?> OpenWorkerAsync(EngineHost host,
                                                  Stock.Markets.StockMarket market,
                                                  EngineRunnerScope scope,
                                                  CancellationToken ct) => host.OpenWorkerAsync(this,
                                                                                                market,
                                                                                                scope,
                                                                                                ct);

    /// <summary>Cancels the task: a workerless task cancels at once, otherwise
    /// every worker is cancelled and the task settles once they all finish.</summary>
    public async Task CancelAsync()
    {
        // Recorded first, so Settle later reports UserStopped instead of a generic error.
        StopReason = EngineTaskStopReason.UserStopped;
        // With no workers nothing would ever call Settle, so the task cancels right away.
        if (Workers.IsEmpty)
        {
            SetStatus(EngineTaskStatus.Cancelled, EngineTaskStopReason.UserStopped);
            return;
        }

        // A snapshot list is used because workers may finish and change the dictionary during the
        // loop.
        foreach (var worker in Workers.Values.ToList())
            await worker.CancelAsync().ConfigureAwait(false);
    }


    public void SetStatus(EngineTaskStatus status, EngineTaskStopReason reason)
    {
        // A finished task never changes status again, and a repeat of the current status is
        // ignored.
        if (Status == status || Status.IsFinished()) return;
        Status = status;
        StopReason = reason;
        if (status.IsFinished())
        {
            IsActive = false;
            ClosedAt = Context.Runtime.UtcNow;
        }

        // Saved before the token is cancelled and the removal handler runs, so the store holds the
        // final state.
        SaveState();
        Context.Logger
               .LogInformation("[{TaskId}] task {Status} {Reason}", Id, status, reason);

        if (!status.IsFinished())
            return;

        // Cancelling the token stops the task's schedule and any pending work under it.
        TaskTokenSource.Cancel();
        Finished?.Invoke(this);
    }

    internal void OnWorkerFinished(EngineWorker worker)
    {
        WorkerFinished?.Invoke(worker);
        Settle();
    }

    /// <summary>Settles the task once its own criterion is met; active workers are the criterion.</summary>
    internal void Settle()
    {
        if (Status.IsFinished()) return;
        // Any unfinished worker keeps the task open.
        if (Workers.Values.Any(w => !w.Status.IsFinished())) return;
        // An open-ended task settles only after a user stop.
        if (!EndsWithWorkers && StopReason != EngineTaskStopReason.UserStopped) return;

        // Finishing with no workers at all counts as a failure.
        if (Workers.IsEmpty)
        {
            SetStatus(EngineTaskStatus.Failed, EngineTaskStopReason.Error);
            return;
        }

        // A single completed worker is enough for the whole task to complete; e.g. one Completed
        // and two Failed gives Completed.
        if (Workers.Values.Any(w => w.Status.IsCompleted()))
        {
            SetStatus(EngineTaskStatus.Completed, StopReason);
            return;
        }

        // Cancelled only when every worker was cancelled; any mix with Failed gives Failed, with
        // reason Error when none was set.
        SetStatus(Workers.Values.All(w => w.Status == EngineWorkerStatus.Cancelled)
                      ? EngineTaskStatus.Cancelled
                      : EngineTaskStatus.Failed,
                  StopReason == EngineTaskStopReason.None
                      ? EngineTaskStopReason.Error
                      : StopReason);
    }

    /// <summary>
    /// Force-stops the task — used when the host shuts down — without publishing
    /// the removal path: the task and its workers stay active in the store to be
    /// restored next start.
    /// </summary>
    internal void Halt()
    {
        // Workers stop without finishing, so neither Settle nor Finished runs and the rows stay
        // active.
        foreach (var worker in Workers.Values)
            worker.Halt();
        TaskTokenSource.Cancel();
    }

    /// <summary>
    /// Persists the current row through the store in the context.
    /// </summary>
    protected void SaveState()
    {
        // Storage errors are logged and swallowed so a status change never fails because of the
        // store.
        try
        {
            Context.Store.SaveTask(Storage.StorageMapping.ToStored(this));
        }
        catch (Exception ex)
        {
            Context.Logger.LogError(ex, "[{TaskId}] task could not be stored", Id);
        }
    }

    /// <summary>Serialized setting for the store.</summary>
    public abstract string SerializeSetting();

    /// <summary>
    /// Creates and attaches the task's predetermined workers.
    /// </summary>
    protected internal abstract Task LaunchAsync(EngineHost host, CancellationToken ct);
}
