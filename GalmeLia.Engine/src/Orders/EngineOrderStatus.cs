using GalmeLia.Stock.Orders;

namespace GalmeLia.Engine.Orders;

public static class EngineOrderStatusExtensions
{
    /// <summary>
    /// Still the venue's business, one way or another: unmatched size can
    /// move (`Accepted`) and matched size can still be voided (`Executable`).
    /// </summary>
    public static bool IsLive(this EngineOrderStatus s) => s is EngineOrderStatus.Accepted
        or EngineOrderStatus.CancelRejected or EngineOrderStatus.Executable or EngineOrderStatus.Traded;

    /// <summary>Never placed or extinct with no money trail left to settle-reconcile.</summary>
    public static bool IsFinished(this EngineOrderStatus s) => s is EngineOrderStatus.Rejected
        or EngineOrderStatus.PlaceSkipped or EngineOrderStatus.Voided or EngineOrderStatus.Cancelled;

    /// <summary>
    /// Fully matched.
    /// </summary>
    public static bool IsCompleted(this EngineOrderStatus s) => s == EngineOrderStatus.Completed;
}

/// <summary>
/// The one mapping from connector order statuses to the engine's.
/// </summary>
internal static class EngineOrderStatusMapping
{
    /// <summary>
    /// Only the six statuses below map. Any other value throws, and the exception propagates out of
    /// callers such as Sync. Accepted, Traded, CancelRejected and PlaceSkipped never come from this
    /// mapping.
    /// </summary>
    public static EngineOrderStatus ToStatus(this StockOrderStatus status) => status switch
    {
        StockOrderStatus.Pending => EngineOrderStatus.Pending,

        StockOrderStatus.Executable => EngineOrderStatus.Executable,

        StockOrderStatus.Completed => EngineOrderStatus.Completed,

        StockOrderStatus.Cancelled => EngineOrderStatus.Cancelled,

        StockOrderStatus.Rejected => EngineOrderStatus.Rejected,

        StockOrderStatus.Voided => EngineOrderStatus.Voided,

        _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
    };
}
