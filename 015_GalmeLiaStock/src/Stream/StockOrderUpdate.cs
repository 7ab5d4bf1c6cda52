using GalmeLia.Stock;

using GalmeLia.Stock.Orders;

using System.Collections.Generic;

namespace GalmeLia.Stock.Stream;

public sealed class StockOrderUpdate
{
	/// <summary>
	/// Status is required; the other order fields may be missing and then hold null or zero.
	/// </summary>
	public required string OrderId { get; init; }
	public string? MarketId { get; init; }
	public string? RunnerId { get; init; }
	public StockSide? Side { get; init; }
	public required StockOrderStatus Status { get; init; }
	public decimal Price { get; init; }
	public decimal Size { get; init; }
	public decimal SizeRemaining { get; init; }
	/// <summary>
	/// Never null: defaults to an empty list when no trades arrive with the update.
	/// </summary>
	public IReadOnlyList<StockOrderTrade> Trades { get; init; } = System.Array.Empty<StockOrderTrade>();
}
