using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeLia.Stock.Account;

namespace GalmeLia.App.Managers {

    // The money on the exchange, shared by every window.
    public interface IBalanceService {
        StockBalance Current {
            get;
        }

        /// <summary>
        /// Every wallet the account holds.
        /// </summary>
        IReadOnlyList<StockBalance> All {
            get;
        }

        /// <summary>
        /// What the open positions are worth.
        /// </summary>
        decimal PositionsValue {
            get;
        }

        string AvailableText {
            get;
        }

        string TotalText {
            get;
        }

        string Symbol {
            get;
        }

        /// <summary>
        /// One instance serves every window, so Start and Stop affect all of them, not only the
        /// caller.
        /// </summary>
        void Start();

        void Stop();

        /// <summary>
        /// Await the returned Task before reading Current when a fresh figure is needed.
        /// </summary>
        Task RefreshAsync();

        event EventHandler<BalanceChangedEventArgs> Changed;
    }
}
