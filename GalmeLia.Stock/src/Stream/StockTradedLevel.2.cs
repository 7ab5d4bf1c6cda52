/*
 * Gives the traded size at one price for one runner.
 */
namespace GalmeLia.Stock.Stream;

public sealed class StockTradedLevel
{
	public required string RunnerId { get; init; }
	public decimal Price { get; init; }
	public decimal Size { get; init; }
}
