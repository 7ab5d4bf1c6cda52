/*
 * Describes the exchange session. It logs in to a stock type with app id, API key and wallet,
 * activates or releases a stock type, and closes the session, raising Closed.
 */
using GalmeLia.App.Services.Links;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Managers.Sessions;

public interface IStockSession
{
	IStock? Current { get; }

	StockMarketManager Markets { get; }
	StockType? LoggedInTo { get; }
	Task<IStock> LoginAsync(StockType stockType, string appId, string apiKey, string walletId, Action<IStock>? prepare = null);
	bool Activate(StockType stockType);
	void Release(StockType stockType);
	void Close();
	event Action? Closed;
}
