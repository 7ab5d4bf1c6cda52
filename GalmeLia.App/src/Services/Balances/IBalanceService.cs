/*
 * Exposes the current and all account balances, the value of positions and their display texts,
 * with start, stop, refresh and a change event.
 */
using GalmeLia.Stock.Account;

namespace GalmeLia.App.Services.Balances;

public interface IBalanceService
{
	StockBalance? Current { get; }
	IReadOnlyList<StockBalance> All { get; }
	decimal PositionsValue { get; }

	string AvailableText { get; }
	string TotalText { get; }
	string Symbol { get; }

	void Start();
	void Stop();
	Task RefreshAsync();

	event EventHandler<BalanceChangedEventArgs>? Changed;
}
