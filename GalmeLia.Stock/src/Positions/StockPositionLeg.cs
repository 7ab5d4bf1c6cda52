using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Positions
{
	/// <summary>One working order reduced to what a position needs: direction, price, size and fee.</summary>
	public sealed class StockPositionLeg
	{
		/// <summary>
		/// Side, Price and Size are required; Fee defaults to zero.
		/// </summary>
		public required StockSide Side { get; init; }
		public required decimal Price { get; init; }
		public required decimal Size { get; init; }
		public decimal Fee { get; init; }
	}
}
