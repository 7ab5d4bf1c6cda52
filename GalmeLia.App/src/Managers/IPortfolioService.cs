using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeLia.Engine;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Managers
{
    /// <summary>
    /// The account service every page shares: it holds the positions, open orders and trades
    /// of the current account and refreshes them.
    /// </summary>
    public interface IPortfolioService
    {
        /// <summary>
        /// The open positions of the current account.
        /// </summary>
        IReadOnlyList<StockPosition> Positions { get; }

        /// <summary>
        /// The open orders of the current account.
        /// </summary>
        IReadOnlyList<StockOrder> OpenOrders { get; }

        /// <summary>
        /// The trades of the current account.
        /// </summary>
        IReadOnlyList<StockTrade> Trades { get; }

        /// <summary>
        /// The settlement PNL, keyed by market id.
        /// </summary>
        IReadOnlyDictionary<string, SettlementPnl> Settlement { get; }

        /// <summary>
        /// How many of the newest trades the service reads.
        /// </summary>
        int TradeDepth { get; set; }

        /// <summary>
        /// How many rows the last read of <paramref name="part"/> returned.
        /// </summary>
        int Count(PortfolioPart part);

        /// <summary>
        /// The number of trades made today.
        /// </summary>
        int TradesToday { get; }

        /// <summary>
        /// True while a read of <paramref name="part"/> is running.
        /// </summary>
        bool IsLoading(PortfolioPart part);

        /// <summary>
        /// Raised when any part's data changes.
        /// </summary>
        event EventHandler<PortfolioChangedEventArgs> Changed;

        /// <summary>
        /// Starts the periodic refresh.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the periodic refresh.
        /// </summary>
        void Stop();

        /// <summary>
        /// Forces one read of <paramref name="part"/>.
        /// </summary>
        Task RefreshAsync(PortfolioPart part, bool manual = true);

        /// <summary>
        /// Forces one read of every part.
        /// </summary>
        Task RefreshAllAsync();

        /// <summary>
        /// Whether redemption is open to the current account. See <see cref="RedeemAsync"/>.
        /// </summary>
        bool CanRedeem { get; }

        /// <summary>
        /// Redeems the holdings of the current account in <paramref name="marketId"/>.
        /// </summary>
        Task<StockRedeem> RedeemAsync(string marketId);
    }
}
