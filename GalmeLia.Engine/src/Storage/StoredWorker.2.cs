/*
 * Holds one stored worker row as an immutable record. It links to its task and market by numeric
 * row ids and a string market id, and Scope and Setting default to empty strings rather than null.
 */
namespace GalmeLia.Engine.Storage;

/// <summary>One persisted Engine worker record.</summary>
public sealed record StoredWorker
{
    public long Id { get; init; }
    public long TaskId { get; init; }
    public long MarketRowId { get; init; }
    public string MarketId { get; init; } = string.Empty;
    public Workers.EngineWorkerStatus Status { get; init; }
    public Workers.EngineWorkerReason Reason { get; init; }
    public bool IsActive { get; init; }
    public decimal Pnl { get; init; }
    public DateTime? ClosedAt { get; init; }
    public string Scope { get; init; } = string.Empty;
    public string Setting { get; init; } = string.Empty;
}
