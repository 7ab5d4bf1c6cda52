using GalmeLia.Stock.Orders;

using System;
using System.Collections.Generic;
using System.Linq;

namespace GalmeLia.Stock.Positions
{
	/// <summary>
	/// Working positions per runner.
	///
	/// Matched legs are what is owned; resting legs are what is pending.
	/// Expected is the two summed plus any staged legs not placed yet, so a
	/// stake is sized against the whole position.
	/// </summary>
	public class StockPositionBook
	{
		readonly Dictionary<string, List<StockPositionLeg>> _matched = new Dictionary<string, List<StockPositionLeg>>();
		readonly Dictionary<string, List<StockPositionLeg>> _resting = new Dictionary<string, List<StockPositionLeg>>();

		/// <summary>Replace what is known to be owned, for one runner.</summary>
		public void SetMatched(string runnerId, IReadOnlyList<StockPositionLeg> legs)
		{
			Store(_matched, runnerId, legs);
		}

		/// <summary>Replace what is pending, for one runner.</summary>
		public void SetResting(string runnerId, IReadOnlyList<StockPositionLeg> legs)
		{
			Store(_resting, runnerId, legs);
		}

		/// <summary>Forget everything, when the market is over.</summary>
		public void Clear()
		{
			_matched.Clear();
			_resting.Clear();
		}

		/// <summary>Whether the account is known to own something on a runner.</summary>
		public bool HasMatched(string runnerId)
		{
			return Legs(_matched, runnerId).Count > 0;
		}

		/// <summary>Whether anything is pending on a runner.</summary>
		public bool HasResting(string runnerId)
		{
			return Legs(_resting, runnerId).Count > 0;
		}

		/// <summary>What is already matched, on its own.</summary>
		public StockPnl Held(string runnerId)
		{
			return Fold(Legs(_matched, runnerId), null);
		}

		/// <summary>What everything is worth once validated: matched plus pending plus a staged leg not packed yet.</summary>
		public StockPnl Expected(string runnerId, StockPositionLeg staged = null)
		{
			return Expected(runnerId, staged == null ? Array.Empty<StockPositionLeg>() : new[] { staged });
		}

		/// <summary>What everything is worth with several staged legs at once, such as a hedge covering more than one runner.</summary>
		public StockPnl Expected(string runnerId, IReadOnlyList<StockPositionLeg> staged)
		{
			// Matched, then resting, then staged, all summed onto one running total.
			var projected = Fold(Legs(_matched, runnerId), null);
			projected = Fold(Legs(_resting, runnerId), null, projected);
			return Fold(staged, null, projected);
		}

		/// <summary>The value of a position at the given odds: the lose side plus the win-over-lose spread weighed by the implied chance, less the fee.</summary>
		public decimal Level(StockPnl position, decimal odds)
		{
			// Odds at or below 1 carry no win spread, so only the lose side counts.
			if (odds <= 1m)
				return position.IfLose;

			var leg = position.IfWin - position.IfLose;
			// Example: IfWin 50, IfLose -10, odds 3 gives -10 + 60/3 = 10 before fee.
			return position.IfLose + leg / odds - Fee(leg, odds);
		}

		/// <summary>The side and size of the bet that would flatten a position at the given odds.</summary>
		public (StockSide Side, decimal Size) Hedge(StockPnl position, decimal odds)
		{
			var spread = position.IfWin - position.IfLose;
			// Size is the spread over the odds: spread 60 at odds 3 gives 20; odds of 1 or less
			// give size 0.
			var size = odds > 1m ? Math.Abs(spread) / odds : 0m;
			// A positive spread is hedged with Lay, otherwise with Back, including a zero spread.
			return (spread > 0m ? StockSide.Lay : StockSide.Back, size);
		}

		/// <summary>What the account pays on a given amount at given odds. Zero here; a derived book may charge a tariff.</summary>
		public virtual decimal Fee(decimal shares, decimal odds)
		{
			return 0m;
		}

		private static StockPnl Fold(IReadOnlyList<StockPositionLeg> legs, StockPositionLeg extra, StockPnl seed = default)
		{
			var win = seed.IfWin;
			var lose = seed.IfLose;

			foreach (var leg in legs)
				Add(leg, ref win, ref lose);

			if (extra != null)
				Add(extra, ref win, ref lose);

			return new StockPnl(win, lose);
		}

		private static void Add(StockPositionLeg leg, ref decimal win, ref decimal lose)
		{
			// Legs with no size or odds of 1 or less add nothing, and their fee is skipped too.
			if (leg.Size <= 0m || leg.Price <= 1m)
				return;

			if (leg.Side == StockSide.Back)
			{
				// Back at 3.0 for 10 adds 20 if the runner wins and takes away 10 if it loses;
				// Lay is the mirror.
				win += leg.Size * (leg.Price - 1m);
				lose -= leg.Size;
			}
			else
			{
				win -= leg.Size * (leg.Price - 1m);
				lose += leg.Size;
			}

			// The fee is charged on both outcomes alike.
			win -= leg.Fee;
			lose -= leg.Fee;
		}

		private static void Store(Dictionary<string, List<StockPositionLeg>> into, string runnerId, IReadOnlyList<StockPositionLeg> legs)
		{
			// An empty list removes the runner, so Has checks report false.
			if (legs.Count == 0)
			{
				into.Remove(runnerId);
				return;
			}

			into[runnerId] = legs.ToList();
		}

		private static IReadOnlyList<StockPositionLeg> Legs(Dictionary<string, List<StockPositionLeg>> from, string runnerId)
		{
			// An unknown runner reads as an empty list, never null.
			return from.TryGetValue(runnerId, out var legs) ? legs : new List<StockPositionLeg>();
		}
	}
}
