/*
 * Holds positions, open orders and trades, with counts, loading flags, refresh per part or all
 * parts, redemption by market id, and a change event.
 */
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;
using StockTrade = GalmeLia.Stock.Account.StockTrade;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Services.Portfolio;

/// <summary>
/// Selects which list Count, IsLoading and RefreshAsync act on.
/// </summary>
public enum PortfolioPart { Positions, OpenOrders, Trades }

public interface IPortfolioService
{
	IReadOnlyList<StockPosition> Positions { get; }
	IReadOnlyList<StockOrderUpdate> OpenOrders { get; }
	IReadOnlyList<StockTrade> Trades { get; }

	int TradeDepth { get; set; }
	int Count(PortfolioPart part);
	int TradesToday { get; }
	bool IsLoading(PortfolioPart part);

	void Start();
	void Stop();

	Task RefreshAsync(PortfolioPart part, bool manual = true);
	Task RefreshAllAsync();

	bool CanRedeem { get; }
	Task<StockRedeem> RedeemAsync(string marketId);

	event EventHandler<PortfolioChangedEventArgs>? Changed;
}
