namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairHistory;

/// <summary>
/// A single trade row in the Betfair History tree, worded in Betfair's back / lay terms.
/// </summary>
public sealed class BetfairHistoryTradeViewModel : HistoryNodeViewModel
{
	/// <summary>
	/// Any trade that is not a buy reads as LAY.
	/// </summary>
	public override string SideText => IsBuy ? "BACK" : "LAY";
}
