using GalmeLia.Stock.Orders;

using System;
using System.Collections.Generic;
using System.Linq;

namespace GalmeLia.Stock.Prices;

public sealed class StockLadder
{
	private const int MaxDecimals = 6;
	private const int PriceDecimalsCap = 2;

	private readonly decimal[] _prices;
	private readonly Dictionary<decimal, int> _index;

	public StockLadder(string marketId, IEnumerable<decimal> prices)
	{
		MarketId = marketId;

		// Prices are sorted ascending so that index order is tick order; duplicates keep the last
		// index in _index.
		_prices = prices.OrderBy(p => p).ToArray();
		_index = new Dictionary<decimal, int>(_prices.Length);
		for (int i = 0; i < _prices.Length; i++)
			_index[_prices[i]] = i;
	}

	public string MarketId { get; }

	public IReadOnlyList<decimal> Prices => _prices;

	public int Count => _prices.Length;

	/// <summary>Position of a tick price, or -1 when it is not on the ladder.</summary>
	public int IndexOf(decimal price)
	{
		return _index.TryGetValue(price, out var index) ? index : -1;
	}

	/// <summary>The tick at a position, or nothing when out of range.</summary>
	public decimal? At(int index)
	{
		// Returns null rather than throwing for any index outside 0..Count-1.
		return index >= 0 && index < _prices.Length ? _prices[index] : default(decimal?);
	}

	/// <summary>The tick <paramref name="steps"/> ticks above (positive) or below (negative) a price.</summary>
	public decimal? GetNext(decimal price, int steps)
	{
		var index = IndexOf(price);
		// A price that is not exactly a tick gives null; snap it first if it may fall between
		// ticks.
		if (index < 0)
			return default(decimal?);

		var target = index + steps;
		return target >= 0 && target < _prices.Length ? _prices[target] : default(decimal?);
	}

	/// <summary>The nearest valid tick on the passive side: at or above the price for Save, at or below it for Take.</summary>
	public decimal Snap(decimal price, StockSide side)
	{
		// With no ticks the price comes back unchanged.
		if (_prices.Length == 0)
			return price;

		if (side == StockSide.Save) 
		{
			foreach (var tick in _prices)
				if (tick >= price)
					return tick;
			// Above the top tick a Save price clamps to the highest tick; below the bottom a Take
			// price clamps to the lowest.
			return _prices[_prices.Length - 1];
		}

		for (var i = _prices.Length - 1; i >= 0; i--)
			if (_prices[i] <= price)
				return _prices[i];

		return _prices[0];
	}

	/// <summary>Decimal places shown on the exchange for the tick at a position: the spacing to its neighbours, fixed by the odds.</summary>
	public int DecimalsAt(int index)
	{
		if (index < 0 || index >= _prices.Length)
			return PriceDecimalsCap;

		// MaxValue stands for "no neighbour", so a ladder with a single tick takes the spacing
		// from the price alone.
		var gap = decimal.MaxValue;
		if (index > 0)
			gap = _prices[index] - _prices[index - 1];
		if (index + 1 < _prices.Length)
		{
			var next = _prices[index + 1] - _prices[index];
			if (next < gap)
				gap = next;
		}

		// The larger of spacing decimals and price decimals, the latter capped at 2. Example: tick
		// 1.01 with gap 0.01 gives max(2, min(2, 2)) = 2; tick 100 with gap 10 gives max(0, 0) =
		// 0.
		return Math.Max(StepDecimals(gap), Math.Min(PriceDecimals(_prices[index]), PriceDecimalsCap));
	}

	/// <summary>
	/// Decimals needed to show a step: gap 0.05 fails at 1 and 0.1, passes at 0.01, so 2. Capped at
	/// 6.
	/// </summary>
	private static int StepDecimals(decimal gap)
	{
		var step = 1m;
		for (var i = 0; i < MaxDecimals; i++)
		{
			if (gap >= step)
				return i;
			step /= 10m;
		}

		return MaxDecimals;
	}

	/// <summary>
	/// Fewest decimals that leave the price unchanged when rounded, at most 6.
	/// </summary>
	private static int PriceDecimals(decimal price)
	{
		for (var i = 0; i < MaxDecimals; i++)
			if (decimal.Round(price, i) == price)
				return i;

		return MaxDecimals;
	}
}
