/*
 * Sorts order statuses into groups. Draft and Live count as live; Cancelled, Failed and Voided as
 * finished; Matched, Won, Lost and Settled as completed. StockOrder.SetStatus refuses any change
 * once a status is finished.
 */
namespace GalmeLia.Stock.Orders;

public static class StockOrderStatusExtensions
{
    public static bool IsLive(this StockOrderStatus s) =>
        s is StockOrderStatus.Draft or StockOrderStatus.Live;

    public static bool IsFinished(this StockOrderStatus s) =>
        s is StockOrderStatus.Cancelled or StockOrderStatus.Failed or StockOrderStatus.Voided;

    /// <summary>Whether the order is fully matched, settled or not.</summary>
    public static bool IsCompleted(this StockOrderStatus s) =>
        s is StockOrderStatus.Matched or StockOrderStatus.Won or StockOrderStatus.Lost or StockOrderStatus.Settled;
}
