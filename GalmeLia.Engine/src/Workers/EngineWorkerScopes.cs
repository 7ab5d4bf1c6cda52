using System.Text.Json;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// Restores a persisted <see cref="EngineRunnerScope"/>, so an instance can get ITS OWN
/// scope back after a restart.
/// </summary>
public static class EngineWorkerScopes
{
    /// <summary>
    /// Deserialize a scope or return null when it cannot be restored.
    /// </summary>
    public static EngineRunnerScope Deserialize(string json)
    {
        try
        {
            return JsonSerializer.Deserialize(json, EngineJsonContext.Default.EngineRunnerScope);
        }
        catch (JsonException)
        {
            // Malformed JSON becomes null, so a scope that cannot be restored reads as null; other
            // exceptions still propagate.
            return null;
        }
    }
}
