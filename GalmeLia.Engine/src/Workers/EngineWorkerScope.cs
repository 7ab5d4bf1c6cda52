namespace GalmeLia.Engine.Workers;

/// <summary>
/// Opaque per-instance scope: a strategy OWNS and interprets it. Serialized into the
/// engine_workers row.
/// </summary>
public abstract record EngineWorkerScope
{
    public string MarketId { get; set; } = string.Empty;
    public string EventId { get; set; } = string.Empty;
    public string EventName { get; set; } = string.Empty;
    /// <summary>
    /// Left at default, DateTime.MinValue, when the event carries no start time; LimitTask builds
    /// it that way.
    /// </summary>
    public DateTime StartTime { get; set; } = default;
    public string RunnerName { get; set; } = string.Empty;
}
