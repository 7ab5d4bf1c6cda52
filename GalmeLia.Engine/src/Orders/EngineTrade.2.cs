namespace GalmeLia.Engine.Orders;

/// <summary>
/// One execution for an order.
/// </summary>
public sealed record EngineTrade
{
	/// <summary>
	/// Id and OrderId can be set after creation. The other fields are fixed once built.
	/// </summary>
	public long Id { get; set; }

	public long OrderId { get; set; }

	public string TradeId { get; init; } = string.Empty;

	public long Time { get; init; }

	public decimal Size { get; init; }

	public decimal Price { get; init; }
}
