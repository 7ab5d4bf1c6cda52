/*
 * Describes one fill of an order: id, optional side, price, size, fee, maker flag and match time.
 */
using GalmeLia.Stock;

using GalmeLia.Stock.Orders;

using System;

namespace GalmeLia.Stock.Stream;

public sealed class StockOrderTrade
{
	public required string TradeId { get; init; }
	public StockSide? Side { get; init; }
	public decimal Price { get; init; }
	public decimal Size { get; init; }
	public decimal Fee { get; init; }
	/// <summary>
	/// Defaults to true unless the sender sets it to false.
	/// </summary>
	public bool FeeKnown { get; init; } = true;
	public bool IsMaker { get; init; }
	public DateTimeOffset? MatchedAt { get; init; }
}
