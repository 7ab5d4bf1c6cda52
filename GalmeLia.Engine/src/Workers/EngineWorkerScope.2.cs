using System.Text.Json;

namespace GalmeLia.Engine.Workers;

/// <summary>
/// Base record of runtime scope.
/// </summary>
public abstract record EngineWorkerScope
{
    public string MarketId
    {
        get;
        set;
    } = string.Empty;

    public string EventId
    {
        get;
        set;
    } = string.Empty;

    public string EventName
    {
        get;
        set;
    } = string.Empty;

    /// <summary>
    /// Stored as UTC; a market with no start time leaves the default value.
    /// </summary>
    public DateTime StartTime
    {
        get;
        set;
    }

    public string RunnerName
    {
        get;
        set;
    } = string.Empty;
}

/// <summary>
/// Reader for task-supplied runner scope; malformed JSON yields null.
/// </summary>
public static class EngineWorkerScopes
{
    /// <summary>
    /// Only JsonException is caught and turned into null; other exceptions still propagate to the
    /// caller.
    /// </summary>
    public static EngineRunnerScope? Deserialize(string json)
    {
        try
        {
            return JsonSerializer.Deserialize(json, EngineJsonContext.Default.EngineRunnerScope);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
