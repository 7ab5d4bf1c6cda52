/*
 * Sorts order statuses into groups that overlap: Matched and Voided count as both finished and
 * completed, Cancelled only as finished, and Lapsed only as completed.
 */
namespace GalmeLia.Stock.Orders
{
	public static class StockOrderStatusExtensions
	{
		public static bool IsLive(this StockOrderStatus s)
		{
			// A partly matched order still counts as live.
			return s == StockOrderStatus.Placed
				 || s == StockOrderStatus.Accepted
				 || s == StockOrderStatus.PartiallyMatched;
		}

		public static bool IsFinished(this StockOrderStatus s)
		{
			return s == StockOrderStatus.Matched
				 || s == StockOrderStatus.Cancelled
				 || s == StockOrderStatus.Voided;
		}

		public static bool IsCompleted(this StockOrderStatus s)
			=> s == StockOrderStatus.Matched
			|| s == StockOrderStatus.Lapsed
			|| s == StockOrderStatus.Voided;
	}
}
