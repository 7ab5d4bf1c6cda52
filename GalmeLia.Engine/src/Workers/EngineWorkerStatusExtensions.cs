/*
 * Groups worker statuses: Running and Hold count as active, while Completed, Cancelled and Failed
 * count as finished, which EngineTask.Settle checks before settling a task.
 */
namespace GalmeLia.Engine.Workers;

public static class EngineWorkerStatusExtensions
{
    public static bool IsActive(this EngineWorkerStatus s)
    {
        return s is EngineWorkerStatus.Running or EngineWorkerStatus.Hold;
    }

    public static bool IsFinished(this EngineWorkerStatus s)
    {
        return s is EngineWorkerStatus.Completed
            or EngineWorkerStatus.Cancelled
            or EngineWorkerStatus.Failed;
    }

    public static bool IsCompleted(this EngineWorkerStatus s)
    {
        return s == EngineWorkerStatus.Completed;
    }

    public static bool IsFailed(this EngineWorkerStatus s)
    {
        return s == EngineWorkerStatus.Failed;
    }
}
