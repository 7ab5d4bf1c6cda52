/*
 * Immutable records carry persisted engine data: tasks, runners, orders and the trades under each
 * order. Every property is init-only, so changes are made by building a new instance, for example
 * with a with-expression. Members marked required must be set in the object initializer or the
 * code will not compile.
 */
using GalmeLia.Stock;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Tasks;

namespace GalmeLia.Engine.Storage;

// --- Data records ---

public sealed record StoredTask
{
    public long Id { get; init; }
    /// <summary>
    /// Stock and Account have no defaults, so every StoredTask must be given both when it is
    /// created.
    /// </summary>
    public required StockType Stock { get; init; }
    public required string Account { get; init; }
    public EngineTaskType Type { get; init; }
    public string Name { get; init; } = string.Empty;
    public EngineTaskStatus Status { get; init; }
    public EngineTaskStopReason StopReason { get; init; }
    public bool IsActive { get; init; }
    public string Setting { get; init; } = string.Empty;
    public DateTime DateCreated { get; init; }
    /// <summary>
    /// ClosedAt is nullable, unlike DateCreated, so a task can exist without a close time.
    /// </summary>
    public DateTime? ClosedAt { get; init; }
}

public sealed record StoredRunner
{
    public required string RunnerId { get; init; }
    public string Title { get; init; } = string.Empty;
    public int SortOrder { get; init; }
}

public sealed record StoredOrder
{
    public long Id { get; init; }
    public long ExecutorId { get; init; }
    public string BetId { get; init; } = string.Empty;
    public EngineOrderStatus Status { get; init; }
    public decimal Price { get; init; }
    public decimal Size { get; init; }
    /// <summary>
    /// The matched, remaining and cancelled amounts are nullable and kept apart from the requested
    /// Price and Size.
    /// </summary>
    public decimal? AvgPriceMatched { get; init; }
    public decimal? SizeMatched { get; init; }
    public decimal? SizeRemaining { get; init; }
    public decimal? SizeCancelled { get; init; }
    public string? Error { get; init; }
    public string? RejectCode { get; init; }
    /// <summary>
    /// PlacedAt is a long, unlike the DateTime fields on StoredTask, so callers must convert it
    /// themselves.
    /// </summary>
    public long PlacedAt { get; init; }
    /// <summary>
    /// Trades defaults to an empty list, so it is not null unless set to null. Record equality
    /// compares this list by reference, not by its contents.
    /// </summary>
    public IReadOnlyList<StoredTrade> Trades { get; init; } = [];
}

public sealed record StoredTrade
{
    public long Id { get; init; }
    public long OrderId { get; init; }
    public string TradeId { get; init; } = string.Empty;
    public long Time { get; init; }
    public decimal Price { get; init; }
    public decimal Size { get; init; }
}
