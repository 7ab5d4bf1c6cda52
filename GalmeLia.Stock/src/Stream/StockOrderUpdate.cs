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
	/// <summary>The caller's id the order was placed under, echoed back where the venue keeps one.</summary>
	public string? CustomOrderId { get; init; }
	public string MarketId { get; init; } = string.Empty;
	public string RunnerId { get; init; } = string.Empty;
	public StockSide Side { get; init; }
	/// <summary>Null leaves the order's status as it is.</summary>
	public required StockOrderStatus? Status { get; init; }
	public decimal Price { get; init; }
	public decimal Size { get; init; }
	public decimal SizeRemaining { get; init; }
	/// <summary>When the order was placed, unix ms.</summary>
	public long? PlacedAt { get; init; }
	/// <summary>
	/// Cumulative matched size and its average price, where the venue reports totals rather than
	/// single trades; MatchedAt (unix ms) is when the total last moved.
	/// </summary>
	public decimal? Matched { get; init; }
	public decimal? AveragePrice { get; init; }
	public long? MatchedAt { get; init; }
	/// <summary>
	/// Never null: defaults to an empty list when no trades arrive with the update.
	/// </summary>
	public IReadOnlyList<StockTradeUpdate> Trades { get; init; } = System.Array.Empty<StockTradeUpdate>();
}
