/*
 * Declares a market store with three ways to read: Peek synchronously, or GetAsync and
 * RefreshAsync asynchronously. Markets and icon addresses are fed in by id through the Learn
 * overloads.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Managers {
    public interface IMarketCatalog {
        /// <summary>
        /// What is already known of a market, without fetching.
        /// </summary>
        StockMarket Peek(string marketId);

        Task<StockMarket> GetAsync(string marketId);

        Task<StockMarket> RefreshAsync(string marketId);

        void Learn(StockMarket market);

        void Learn(IEnumerable<StockMarket> markets);

        void LearnIcon(string marketId, string url);

        string IconOf(string marketId);

        Task<string> IconAsync(string marketId);

        System.Collections.Generic.IReadOnlyList<StockMarket> OfEvent(string eventId);

        void Clear();

        /// <summary>
        /// The event passes a string argument.
        /// </summary>
        event EventHandler<string> Learned;
    }
}
