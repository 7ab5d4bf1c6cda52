using System;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Managers {

    // The state of the stream link, shared by every window.
    public interface ILinkService {
        StockLink State {
            get;
        }

        /// <summary>
        /// The event carries no data, so read State after it fires.
        /// </summary>
        event EventHandler Changed;

        void Watch();
    }
}
