using System.Collections.Generic;
using System.Linq;

using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Markets
{
	/// <summary>
	/// A runner's book: resting size per price, kept as the stream has it and no more.
	/// </summary>
	public sealed class StockBook
	{
		/// <summary>Back prices; the best Back price comes first.</summary>
		public SortedDictionary<decimal, decimal> Back { get; } = new SortedDictionary<decimal, decimal>();
		/// <summary>Lay prices; the best Lay price comes last.</summary>
		public SortedDictionary<decimal, decimal> Lay { get; } = new SortedDictionary<decimal, decimal>();

		/// <summary>Forget what is resting, when a snapshot has to start over.</summary>
		public void Clear()
		{
			Back.Clear();
			Lay.Clear();
		}

		/// <summary>What rests at one price on one side, and nothing where nothing rests.</summary>
		public void Set(StockSide side, decimal price, decimal size)
		{
			// Save maps to Back and every other side to Lay.
			var levels = side == StockSide.Save ? Back : Lay;
			// A size of zero or less deletes the level, so no empty price is ever kept.
			if (size <= 0)
				levels.Remove(price);
			else
				levels[price] = size;
		}

		/// <summary>The resting size at exactly this price on one side.</summary>
		public decimal Size(StockSide side, decimal price)
		{
			return (side == StockSide.Save ? Back : Lay).TryGetValue(price, out var size) ? size : 0m;
		}

		/// <summary>Contracts in the book on one side, walking outward from the best price.</summary>
		public decimal Contracts(StockSide side, int depth)
		{
			// Lay is walked from its highest key, the best Lay price, outward.
			var ladder = side == StockSide.Save ? Back : Lay.Reverse();

			var total = 0m;
			var used = 0;
			foreach (var (price, size) in ladder)
			{
				// Depth of zero or less walks every level.
				if (depth > 0 && used == depth)
					break;

				// Each level counts as size times price.
				total += size * price;
				used++;
			}

			return total;
		}

		public bool IsEmpty => Back.Count == 0 && Lay.Count == 0;

		/// <summary>
		/// Both are null when that side is empty.
		/// </summary>
		public decimal? BestBack => Back.Count > 0 ? Back.Keys.First() : default(decimal?);
		public decimal? BestLay => Lay.Count > 0 ? Lay.Keys.Last() : default(decimal?);
	}
}
