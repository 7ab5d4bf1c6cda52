namespace GalmeLia.Engine.Workers;

/// <summary>
/// Explicit values fix the numeric form of each member; 1 is skipped, so Hold is 2.
/// </summary>
public enum EngineWorkerStatus : byte
{
    Running = 0,
    Hold = 2,
    Completed = 3,
    Cancelled = 4,
    Failed = 5,
}

/// <summary>
/// Classification predicates for <see cref="EngineWorkerStatus"/>, so the host need not
/// enumerate the members. Mirrors <c>EngineTaskStatus IsActive/IsFinished</c>.
/// </summary>
public static class EngineWorkerStatusExtensions
{
    /// <summary>
    /// Running and Hold are active and the other three are finished, so every member is exactly one
    /// of the two.
    /// </summary>
    public static bool IsActive(this EngineWorkerStatus s)
        => s == EngineWorkerStatus.Running || s == EngineWorkerStatus.Hold;

    public static bool IsFinished(this EngineWorkerStatus s)
        => s is EngineWorkerStatus.Completed or EngineWorkerStatus.Cancelled or EngineWorkerStatus.Failed;

    public static bool IsCompleted(this EngineWorkerStatus s)
        => s == EngineWorkerStatus.Completed;

    public static bool IsFailed(this EngineWorkerStatus s)
        => s == EngineWorkerStatus.Failed;
}
