using SyvoBex.Net.Api.Enums;
using GalmeLia.Stock.Orders;

namespace SyvoBex.Stock.Orders;

/// <summary>
/// BetDex's order statuses, both readings — the one enum the API reads and
/// the strings a stream frame carries — as a Stock G's, so neither side's
/// vocabulary meets the design twice.
/// </summary>
internal static class BetDexOrderStatuses
{
    /// <summary>An API order's status that is read, not traded on.</summary>
    public static StockOrderStatus ToStockStatus(this OrderStatus? status) => status switch
    {
        OrderStatus.Pending => StockOrderStatus.Submitted,
        OrderStatus.Unmatched => StockOrderStatus.Unmatched,
        OrderStatus.PartiallyMatched => StockOrderStatus.Unmatched,
        OrderStatus.Matched => StockOrderStatus.Matched,
        OrderStatus.Cancelled => StockOrderStatus.Cancelled,
        OrderStatus.Voided => StockOrderStatus.Cancelled,
        OrderStatus.Won => StockOrderStatus.Settled,
        OrderStatus.Lost => StockOrderStatus.Settled,
        OrderStatus.Failed => StockOrderStatus.Expired,
        _ => StockOrderStatus.Submitted,
    };

    /// <summary>An order status off the stream, which spells its own.</summary>
    public static StockOrderStatus FromStream(string status)
    {
        // Every settlement outcome collapses to Settled, so the outcome itself is not kept.
        if (string.Equals(status, "Won", StringComparison.OrdinalIgnoreCase)
            || string.Equals(status, "Lost", StringComparison.OrdinalIgnoreCase)
            || string.Equals(status, "HalfWon", StringComparison.OrdinalIgnoreCase)
            || string.Equals(status, "HalfLost", StringComparison.OrdinalIgnoreCase)
            || string.Equals(status, "Push", StringComparison.OrdinalIgnoreCase))
            return StockOrderStatus.Settled;

        // A partly matched order still has stake open, so it stays Unmatched.
        if (string.Equals(status, "Unmatched", StringComparison.OrdinalIgnoreCase)
            || string.Equals(status, "PartiallyMatched", StringComparison.OrdinalIgnoreCase))
            return StockOrderStatus.Unmatched;

        // Other names that match a StockOrderStatus member in any case, such as "Matched", map to
        // it. A numeric string also parses, even to an undefined value. Anything else falls to
        // Unmatched, so an unknown status keeps the order open.
        return Enum.TryParse<StockOrderStatus>(status, ignoreCase: true, out var parsed)
            ? parsed
            : StockOrderStatus.Unmatched;
    }
}
