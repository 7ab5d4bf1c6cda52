/*
 * Keeps favourite market ids in the settings favourites lists, one list per logged-in stock
 * session. Each add or remove that changes something saves the favourites settings and then raises
 * Changed. Every member goes through Bucket, which looks up the current session's list on each
 * access, so a session switch changes which favourites are seen without any extra state here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Managers.Sessions;

namespace GalmeLia.App.Favourites
{
    public sealed class FavouriteStore : IFavouriteStore
    {
        private readonly ISettingManager _settings;
        private readonly IStockSession _session;

        public FavouriteStore(ISettingManager settings, IStockSession session)
        {
            _settings = settings;
            _session = session;
        }

        /// <summary>
        /// With no logged-in session the key is "none", so favourites made while logged out share
        /// one list.
        /// </summary>
        private string StockKey => _session.LoggedInTo?.ToString() ?? "none";

        private List<string> Bucket
        {
            get
            {
                Dictionary<string, List<string>> lists = _settings.Settings.Favourites.Lists;

                // The first access for a key creates and stores an empty list, so even reading
                // Count or Ids can add a settings entry without saving it.
                if (!lists.TryGetValue(StockKey, out List<string> ids))
                    lists[StockKey] = ids = [];

                return ids;
            }
        }

        /// <summary>
        /// ToList returns a copy, so callers cannot change the stored list through it.
        /// </summary>
        public IReadOnlyList<string> Ids => Bucket.ToList();

        public int Count => Bucket.Count;

        public bool Contains(string marketId) => Bucket.Contains(marketId, StringComparer.Ordinal);

        public void Add(string marketId)
        {
            if (string.IsNullOrWhiteSpace(marketId) || Contains(marketId))
                return;

            Bucket.Add(marketId);

            Commit();
        }

        public void Remove(string marketId)
        {
            if (Bucket.RemoveAll(id => string.Equals(id, marketId, StringComparison.Ordinal)) == 0)
                return;

            Commit();
        }

        public bool Toggle(string marketId)
        {
            if (Contains(marketId))
            {
                Remove(marketId);

                return false;
            }

            Add(marketId);

            return true;
        }

        private void Commit()
        {
            _settings.Save(AppSettingType.Favourites);

            Changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Changed;
    }
}
