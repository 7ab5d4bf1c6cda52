/*
 * Holds an event's details and its markets. Both the Markets initializer and Add send every market
 * through Add, so each market is attached to this event before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalmeLia.Stock.Markets
{
	public sealed class StockEvent
	{
		private readonly List<StockMarket> _markets = new List<StockMarket>();

		public required string Id { get; init; }
		public string? Name { get; init; }
		public string? SportId { get; init; }
		public string? SportName { get; init; }
		public DateTimeOffset? StartAt { get; init; }
		public string? GameId { get; init; }

		public IReadOnlyList<StockMarket> Markets
		{
			get => _markets;
			init
			{
				_markets.Clear();
				foreach (var market in value)
					Add(market);
			}
		}

		public void Add(StockMarket market)
		{
			// A market the list already contains is neither attached again nor stored twice.
			if (_markets.Contains(market))
				return;

			market.Attach(this);
			_markets.Add(market);
		}

		/// <summary>
		/// Linear scan: the first market with a matching Id wins, and null comes back when none
		/// matches.
		/// </summary>
		public StockMarket? Market(string marketId)
		{
			return _markets.FirstOrDefault(m => m.Id == marketId);
		}
	}
}
