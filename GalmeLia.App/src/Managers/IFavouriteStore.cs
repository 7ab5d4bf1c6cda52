using System;
using System.Collections.Generic;

namespace GalmeLia.App.Managers {

    // The saved markets of the current login.
    public interface IFavouriteStore {
        /// <summary>
        /// These reflect the current login only, so they can differ after the login changes.
        /// </summary>
        IReadOnlyList<string> Ids {
            get;
        }

        int Count {
            get;
        }

        bool Contains(string marketId);

        void Add(string marketId);

        void Remove(string marketId);

        /// <returns>True when the market is saved after the call.</returns>
        bool Toggle(string marketId);

        event EventHandler Changed;
    }
}
