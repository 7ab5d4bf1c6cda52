using BetSx.Net.Api;

namespace BetSx.Stock.Orders;

/// <summary>
/// List helpers for <see cref="SxCancelId"/>.
/// </summary>
internal static class SxCancelIdListExtensions
{
    /// <summary>
    /// Whether the cancelled list includes the order with <paramref name="orderId"/>.
    /// </summary>
    /// <param name="list">The cancelled ids, if loaded.</param>
    /// <param name="orderId">The id to look for.</param>
    /// <returns>True if the list includes the id.</returns>
    public static bool HasOrder(this List<SxCancelId>? list, string orderId) =>
        list.FindOrder(orderId) is not null;

    /// <summary>
    /// The cancelled order entry with <paramref name="orderId"/>, if any; ids are compared
    /// case-insensitively.
    /// </summary>
    /// <param name="list">The cancelled ids, if loaded.</param>
    /// <param name="orderId">The order to look for.</param>
    public static SxCancelId? FindOrder(this List<SxCancelId>? list, string orderId)
    {
        // An unloaded list reads as holding no orders, so HasOrder gives false instead of
        // throwing.
        if (list is null)
        {
            return null;
        }

        foreach (var id in list)
        {
            // Ordinal ignore-case matching treats ids that differ only in letter case, such as
            // 0xAB and 0xab, as the same order; the first match wins.
            if (string.Equals(id.OrderId, orderId, StringComparison.OrdinalIgnoreCase))
            {
                return id;
            }
        }

        return null;
    }
}
