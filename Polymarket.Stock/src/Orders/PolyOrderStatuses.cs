namespace Polymarket.Stock.Orders;

/// <summary>Shared framing for failure text a venue returns.</summary>
internal static class PolyOrderStatuses
{
    // Text a venue returns when the order is not there, in more than one
    // phrasing. Substring match, not equality.
    public static bool IsAlreadyGone(string reason) =>
        reason.Contains("be found", StringComparison.OrdinalIgnoreCase)
        || reason.Contains("not found", StringComparison.OrdinalIgnoreCase)
        || reason.Contains("already canceled", StringComparison.OrdinalIgnoreCase)
        || reason.Contains("already cancelled", StringComparison.OrdinalIgnoreCase);
}
