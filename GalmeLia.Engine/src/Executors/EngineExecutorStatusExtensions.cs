/*
 * Completed, Failed and Cancelled count as finished, so a Completed status is both finished and
 * completed. Active is the only active status.
 */
namespace GalmeLia.Engine.Executors;

public static class EngineExecutorStatusExtensions
{
  public static bool IsFinished(this EngineExecutorStatus s) =>
    s is EngineExecutorStatus.Completed or EngineExecutorStatus.Failed or EngineExecutorStatus.Cancelled;

  public static bool IsCompleted(this EngineExecutorStatus s) => s == EngineExecutorStatus.Completed;
  public static bool IsActive(this EngineExecutorStatus s) => s == EngineExecutorStatus.Active;
  public static bool IsFailed(this EngineExecutorStatus s) => s == EngineExecutorStatus.Failed;
}
