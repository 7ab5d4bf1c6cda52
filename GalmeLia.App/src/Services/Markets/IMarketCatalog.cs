/*
 * Looks up markets by id, keeps icon URLs per market, lists an event's markets, and can be
 * cleared.
 */
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Services.Markets;

public interface IMarketCatalog
{
	StockMarket? Peek(string marketId);
	void LearnIcon(string marketId, string? url);
	string? IconOf(string marketId);
	IReadOnlyList<StockMarket> OfEvent(string eventId);
	void Clear();
}
