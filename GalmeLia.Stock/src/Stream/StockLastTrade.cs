/*
 * Reports the latest trade on one runner: its side, price and size.
 */
using GalmeLia.Stock;

using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Stream;

public sealed class StockLastTrade
{
	public required string RunnerId { get; init; }
	public required StockSide Side { get; init; }
	public decimal Price { get; init; }
	public decimal Size { get; init; }
}
