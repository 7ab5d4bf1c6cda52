/*
 * Extends the worker scope with a runner identifier, which starts empty.
 */
namespace GalmeLia.Engine.Workers;

public sealed record EngineRunnerScope : EngineWorkerScope
{
    public string RunnerId { get; set; } = string.Empty;
}
