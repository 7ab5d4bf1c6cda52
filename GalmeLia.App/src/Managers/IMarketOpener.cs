using System;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Managers {

    // Opens markets in a window, fetching them by id where needed.
    public interface IMarketOpener {
        /// <summary>
        /// True while a fetch is in flight.
        /// </summary>
        bool IsOpening {
            get;
        }

        event EventHandler OpeningChanged;

        /// <summary>
        /// view defaults to null, so callers can leave it out. OpenByIdAsync takes only an id, and
        /// FetchAsync fetches without opening.
        /// </summary>
        Task<bool> OpenAsync(StockMarket market, bool ladder, INotificationShow view = null);

        Task<bool> OpenByIdAsync(string marketId, bool ladder, INotificationShow view = null);

        /// <summary>
        /// The fetch by itself.
        /// </summary>
        Task<StockMarket> FetchAsync(string marketId);
    }
}
