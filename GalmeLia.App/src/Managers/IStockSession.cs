using System;
using System.Threading.Tasks;
using GalmeLia.Api;
using GalmeLia.Stock;

namespace GalmeLia.App.Managers
{
    /// <summary>
    /// Manages the exchange sessions of the app, one IStock per stock type. The current stock
    /// is whichever of those sessions is active.
    /// </summary>
    public interface IStockSession
    {
        /// <summary>
        /// The stock of the active session.
        /// </summary>
        IStock Current { get; }

        /// <summary>
        /// The stock type that is logged in, if any.
        /// </summary>
        StockType? LoggedInTo { get; }

        /// <summary>
        /// Creates, logs in and returns the stock of that type.
        /// </summary>
        /// <param name="stockType">The exchange to create.</param>
        /// <param name="appId">The application id, if the exchange needs one.</param>
        /// <param name="apiKey">The API credentials, as a single string if the exchange uses one.</param>
        /// <param name="walletId">The wallet id, if the exchange needs one.</param>
        /// <param name="prepare">
        /// Optional hook that prepares the stock during login.
        /// </param>
        Task<IStock> LoginAsync(StockType stockType, string appId, string apiKey, string walletId,
            Action<IStock> prepare = null);

        /// <summary>
        /// Makes the logged-in session of that type the active one.
        /// </summary>
        bool Activate(StockType stockType);

        /// <summary>
        /// Closes every session.
        /// </summary>
        void Close();

        /// <summary>
        /// Raised when a session closes.
        /// </summary>
        event Action Closed;
    }
}
