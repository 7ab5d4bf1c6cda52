/*
 * One resting size at a price, on one side of one runner.
 */
using GalmeLia.Stock;

using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Stream;

public sealed class StockPriceLevel
{
	public required string RunnerId { get; init; }
	public required StockSide Side { get; init; }
	public decimal Price { get; init; }
	public decimal Size { get; init; }
}
