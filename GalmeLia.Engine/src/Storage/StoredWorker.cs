/*
 * Stored form of a worker tied to a task and market row, with its status, reason, active flag,
 * Pnl, close time, scope and setting.
 */
using GalmeLia.Engine.Workers;

namespace GalmeLia.Engine.Storage;

public sealed record StoredWorker
{
    public long Id { get; init; }
    public long TaskId { get; init; }
    public long MarketRowId { get; init; }
    /// <summary>
    /// The string members default to empty, never null.
    /// </summary>
    public string MarketId { get; init; } = string.Empty;
    public EngineWorkerStatus Status { get; init; }
    public EngineWorkerReason Reason { get; init; }
    public bool IsActive { get; init; }
    public decimal Pnl { get; init; }
    public DateTime? ClosedAt { get; init; }
    public string Scope { get; init; } = string.Empty;
    public string Setting { get; init; } = string.Empty;
}
