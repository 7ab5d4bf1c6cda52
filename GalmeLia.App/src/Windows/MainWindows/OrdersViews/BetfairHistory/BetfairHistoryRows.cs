using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls.Templates;
using Betfair.Stock.Account;
using GalmeLia.Stock.Account;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairHistory;

/// <summary>
/// Everything that makes the Betfair History tree "Betfair history": which trades one of its
/// group headers totals, how those trades shape the group beyond the common chrome, and the
/// DataTemplate that renders it.
///
/// <para>
/// Nothing elsewhere names a Betfair view model or a Betfair trade - a generic feature
/// targets the platform-agnostic abstraction (the Stock account trade model), never a
/// vendor implementation.
/// </para>
/// </summary>
public static class BetfairHistoryRows
{
	/// <summary>
	/// True when there is at least one trade and every trade is Betfair.
	/// </summary>
	public static bool IsBetfair(IReadOnlyList<StockTrade> trades)
	{
		// The Count check matters because All is true on an empty list.
		return trades.Count > 0 && trades.All(t => t is BetfairTrade);
	}

	/// <summary>
	/// Shapes <paramref name="node"/> from the date group's trades: the sport, which drives the
	/// group header's sport tile and fallback icon, and - once every trade is settled - the
	/// settled <c>ProfitLoss</c>.
	/// </summary>
	public static void Fill(HistoryNodeViewModel node, IReadOnlyList<StockTrade> trades)
	{
		if (node is not BetfairHistoryGroupViewModel group)
		{
			// Other node types are left untouched.
			return;
		}

		// Non-Betfair trades in the list play no part in the sport or the result.
		var betfair = trades.OfType<BetfairTrade>().ToList();

		// The first trade to carry a sport gives the group its sport.
		var trade = betfair.FirstOrDefault(t => t.SportId != null);

		// With no trade carrying a sport, the group keeps whatever sport and icon it already has.
		if (trade != null)
		{
			group.SetSport(trade.SportId, trade.SportName);
		}

		// An empty group or one carrying an unsettled trade shows no result at all.
		if (betfair.Count == 0 || betfair.Any(t => !t.ProfitLoss.HasValue))
		{
			// Reset explicitly, so a refilled group that gains an unsettled trade loses its
			// earlier settled state.
			group.IsSettled = false;
			return;
		}

		// The settled result is the summed profit net of each market's commission, taken once per
		// market because every trade of a market carries that market's commission.
		var profitLoss = betfair.Sum(t => t.ProfitLoss!.Value) - betfair.DistinctBy(t => t.MarketId).Sum(t => t.MarketCommission);

		group.IsSettled = true;
		// The same net figure goes in both arguments. For example, trades of 10 and -4 in one market
		// with a MarketCommission of 0.3 give 5.7; in two markets of 0.3 each, 5.4.
		group.SetSettlement(profitLoss, profitLoss);
	}

	/// <summary>
	/// The tree's DataTemplate: the Betfair group view, with the group's items as children.
	/// </summary>
	public static ITreeDataTemplate Template { get; } =
		new FuncTreeDataTemplate<BetfairHistoryGroupViewModel>(
			(group, _) => new BetfairHistoryGroupView(),
			group => group.Items);
}
