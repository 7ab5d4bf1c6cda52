using System;

using GalmeLia.Stock.Markets;

namespace GalmeLia.Stock.Orders
{
	/// <summary>
	/// A placed order: where it was placed, when it was sent, and what the
	/// exchange reports about it afterwards.
	/// </summary>
	public class StockOrder
	{
		/// <summary>
		/// Never null; empty until the exchange gives an id.
		/// </summary>
		public string BetId { get; set; } = string.Empty;
		public string? MarketId { get; set; }
		public string? RunnerId { get; set; }
		public string? MarketName { get; set; }
		public string? EventName { get; set; }
		public string? OutcomeTitle { get; set; }
		public string? IconUrl { get; set; }
		public DateTimeOffset? PlacedAt { get; set; }
		public StockOrderStatus Status { get; set; }
		public StockSide Side { get; set; }
		public decimal Price { get; set; }
		public decimal Size { get; set; }
		/// <summary>
		/// Null until the exchange reports matching, unlike zero.
		/// </summary>
		public decimal? AvgPriceMatched { get; set; }
		public decimal? SizeMatched { get; set; }
		public decimal? SizeRemaining { get; set; }
		public decimal? SizeCancelled { get; set; }
		public string? RejectCode { get; set; }
		public string? Error { get; set; }
	}
}
