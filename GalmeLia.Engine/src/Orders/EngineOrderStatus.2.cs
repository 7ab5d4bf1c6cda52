using GalmeLia.Stock.Orders;

namespace GalmeLia.Engine.Orders;

/// <summary>
/// Lifecycle of an engine order record.
/// </summary>
public enum EngineOrderStatus : byte
{
	/// <summary>
	/// No placement request has been sent yet.
	/// </summary>
	Pending = 0,

	/// <summary>
	/// Matched in full.
	/// </summary>
	Completed = 34,

	/// <summary>
	/// At least part of the order has matched and the rest is still working.
	/// </summary>
	Traded = 32,

	/// <summary>
	/// Exchange has accepted the order.
	/// </summary>
	Accepted = 3,

	/// <summary>
	/// Order is working on the exchange without any match.
	/// </summary>
	Executable = 31,

	/// <summary>
	/// Exchange cancelled the order.
	/// </summary>
	Cancelled = 35,

	/// <summary>
	/// Exchange rejected the placement request.
	/// </summary>
	Rejected = 5,

	/// <summary>
	/// Cancel request is still awaiting confirmation.
	/// </summary>
	Cancelling = 6,

	/// <summary>
	/// Exchange did not confirm the cancellation request.
	/// </summary>
	CancelRejected = 7,

	/// <summary>
	/// Exchange voided the order.
	/// </summary>
	Voided = 36
}

/// <summary>
/// States used to ask whether exchange state must still be read.
/// </summary>
public static class EngineOrderStatusExtensions
{
	/// <summary>
	/// Order can still be on an exchange.
	/// </summary>
	/// <param name="s">Status to test.</param>
	/// <returns><see langword="true"/> for accepted, executable, traded or rejected cancellation.</returns>
	public static bool IsLive(this EngineOrderStatus s) => s is EngineOrderStatus.Accepted or EngineOrderStatus.Executable or EngineOrderStatus.Traded or EngineOrderStatus.CancelRejected;

	/// <summary>No further work is needed.</summary>
	public static bool IsFinished(this EngineOrderStatus s) => s is EngineOrderStatus.Rejected or EngineOrderStatus.Cancelled or EngineOrderStatus.Completed or EngineOrderStatus.Voided;

	/// <summary>
	/// Order is completely filled.
	/// </summary>
	/// <param name="s">Status to test.</param>
	/// <returns><see langword="true"/> when <paramref name="s"/> is <see cref="EngineOrderStatus.Completed"/>.</returns>
	public static bool IsCompleted(this EngineOrderStatus s) => s is EngineOrderStatus.Completed;
}

/// <summary>
/// Converts assembly order status to engine status.
/// </summary>
static class EngineOrderStatusMapping
{
	/// <summary>
	/// Performs the mapping.
	/// </summary>
	/// <param name="status">Order status from the assembly.</param>
	/// <returns>Matching engine status.</returns>
	public static EngineOrderStatus ToStatus(this StockOrderStatus status) => status switch
	{
		StockOrderStatus.Pending => EngineOrderStatus.Pending,
		StockOrderStatus.Executable => EngineOrderStatus.Executable,
		StockOrderStatus.Traded => EngineOrderStatus.Traded,
		StockOrderStatus.AcceptedExpired or StockOrderStatus.Expired or StockOrderStatus.Lapsed => EngineOrderStatus.Cancelled,
		StockOrderStatus.Cancelled => EngineOrderStatus.Cancelled,
		StockOrderStatus.Rejected => EngineOrderStatus.Rejected,
		StockOrderStatus.Voided => EngineOrderStatus.Voided,
		_ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
	};
}
