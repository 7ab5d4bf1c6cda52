namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Same numeric values as EngineWorkerStatus, with 1 unused.
/// </summary>
public enum EngineTaskStatus : byte
{
    Running = 0,
    Hold = 2,
    Completed = 3,
    Cancelled = 4,
    Failed = 5,
}

/// <summary>
/// Classification predicates for <see cref="EngineTaskStatus"/>, so API / UI layers need not
/// enumerate the members. <see cref="IsFinished"/> is terminal (never transitions
/// onward); <see cref="IsActive"/> is running or on hold.
/// </summary>
public static class EngineTaskStatusExtensions
{
    /// <summary>
    /// Running and Hold are active and the other three are finished; SetStatus never moves a task
    /// out of a finished status.
    /// </summary>
    public static bool IsActive(this EngineTaskStatus s)
        => s == EngineTaskStatus.Running || s == EngineTaskStatus.Hold;

    public static bool IsFinished(this EngineTaskStatus s)
        => s is EngineTaskStatus.Completed or EngineTaskStatus.Cancelled or EngineTaskStatus.Failed;
}
