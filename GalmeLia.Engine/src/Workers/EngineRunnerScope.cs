using System.Text.Json.Serialization;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// Which market and runner an instance runs on.
/// </summary>
public sealed record EngineRunnerScope : EngineWorkerScope
{
    /// <summary>The runner id, empty when there is none.</summary>
    [JsonInclude]
    public string RunnerId { get; set; } = string.Empty;

    /// <summary>
    /// This replaces the record's generated copy constructor, so every property added later must be
    /// copied here or `with` drops it.
    /// </summary>
    private EngineRunnerScope(EngineRunnerScope original) : base(original)
    {
        RunnerId = original.RunnerId;
    }

    /// <summary>Creates an empty scope.</summary>
    public EngineRunnerScope()
    {
    }
}
