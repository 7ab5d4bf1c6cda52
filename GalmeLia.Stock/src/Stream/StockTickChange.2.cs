/*
 * Delivers a new tick ladder for one runner.
 */
using GalmeLia.Stock.Prices;

namespace GalmeLia.Stock.Stream;

public sealed class StockTickChange
{
	public required string RunnerId { get; init; }
	public required StockLadder Ladder { get; init; }
}
