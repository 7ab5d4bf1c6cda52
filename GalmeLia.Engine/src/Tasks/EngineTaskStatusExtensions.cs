/*
 * Sorts engine task statuses into active and finished groups that share no status, so any other
 * status counts as neither.
 */
namespace GalmeLia.Engine.Tasks;

public static class EngineTaskStatusExtensions
{
    /// <summary>
    /// Hold counts as active alongside Running.
    /// </summary>
    public static bool IsActive(this EngineTaskStatus s)
    {
        return s is EngineTaskStatus.Running or EngineTaskStatus.Hold;
    }

    public static bool IsFinished(this EngineTaskStatus s)
    {
        // Success, cancellation and failure all count as finished.
        return s is EngineTaskStatus.Completed
            or EngineTaskStatus.Cancelled
            or EngineTaskStatus.Failed;
    }
}
