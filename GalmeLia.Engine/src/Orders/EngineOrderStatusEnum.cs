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
	/// The placement request is on its way to the exchange.
	/// </summary>
	Placing = 1,

	/// <summary>
	/// The placement was decided against and never sent.
	/// </summary>
	PlaceSkipped = 2,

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
	Voided = 36,

	/// <summary>
	/// The exchange let the order lapse.
	/// </summary>
	Expired = 37,

	// The names the app's order views use for the states above.
	Submitted = Accepted,
	Live = Executable,
	PartiallyMatched = Traded,
	Matched = Completed,
	Failed = Rejected,
}
