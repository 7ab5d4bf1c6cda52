/*
 * Opens markets as ladders or tennis views, either directly or by id, and returns a bool result.
 * An optional view receives notifications, and IsOpening reports changes through OpeningChanged.
 */
using GalmeLia.App.Notifications;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Services.Markets;

public interface IMarketOpener
{
	Task<bool> OpenAsync(StockMarket market, bool ladder, INotificationShow? view = null);
	Task<bool> OpenTennisAsync(StockMarket market, INotificationShow? view = null);

	Task<bool> OpenByIdAsync(string marketId, bool ladder, INotificationShow? view = null);
	Task<StockMarket?> FetchAsync(string marketId);

	bool IsOpening { get; }
	event EventHandler? OpeningChanged;
}
