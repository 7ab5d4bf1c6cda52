/*
 * Carries what placing one order needs: market, runner, side, price and size are required, while
 * the reference and both flags are optional.
 */
namespace GalmeLia.Stock.Orders
{
	public sealed class StockOrderRequest
	{
		public required string MarketId { get; init; }
		public required string RunnerId { get; init; }
		public required StockSide Side { get; init; }
		public required decimal Price { get; init; }
		public required decimal Size { get; init; }
		public string? Reference { get; init; }
		public bool KeepInPlay { get; init; }
		public bool CancelUnmatched { get; init; }
	}
}
