/*
 * Opens a market in either the ladder window or the Tennis window, after re-reading it through the
 * session's market manager so the window gets the held copy with its outcomes. OpenAsync and
 * OpenTennisAsync set IsOpening for the whole attempt and raise OpeningChanged on entry and exit.
 * OpenByIdAsync first fetches the market by id and then goes through OpenAsync. A market that is
 * gone or fails to load ends in false, with a warning or error shown on the optional notification
 * view.
 */
using Avalonia.Controls.Notifications;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Notifications;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Services.Markets
{
    public sealed class MarketOpener : IMarketOpener
    {
        /// <summary>
        /// True while an open is under way, set and cleared only through Busy.
        /// </summary>
        public bool IsOpening { get; private set; }

        public event EventHandler? OpeningChanged;

        private readonly IStockSession _session;
        private readonly ILogger _logger;
        private readonly IWindowManager _windows;

        public MarketOpener(IStockSession session, ILogger logger, IWindowManager windows)
        {
            _session = session;
            _logger = logger;
            _windows = windows;
        }

        /// <summary>
        /// Raises OpeningChanged on the calling thread on every call, even when the flag keeps its
        /// value.
        /// </summary>
        private void Busy(bool opening)
        {
            IsOpening = opening;
            OpeningChanged?.Invoke(this, EventArgs.Empty);
        }

        public async Task<bool> OpenAsync(
            StockMarket market, bool ladder, INotificationShow? view = null)
        {
            Busy(true);

            try
            {
                return await OpenCoreAsync(market, ladder, view);
            }
            finally
            {
                // In finally, so the flag drops even when opening the window throws.
                Busy(false);
            }
        }

        private async Task<bool> OpenCoreAsync(StockMarket market, bool ladder, INotificationShow? view)
        {
            StockMarket? full;

            try
            {
                // Only the reload is guarded here: a failure shows the exception message and ends
                // in false before any window opens.
                full = await HeldAsync(market);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"[MOP][OpenCoreAsync] Failed to load outcomes for {market.Id}");

                view?.Show(NotificationType.Error, "Failed to open market", ex.Message);

                return false;
            }

            // Null covers both no session and a market the manager no longer knows, and both show
            // the user the same gone warning.
            if (full is null)
            {
                view?.Show(NotificationType.Warning,
                    Loc.T("Main_MarketGone_Title"), Loc.T("Main_MarketGone"));

                return false;
            }

            _logger.Debug($"[MOP][OpenCoreAsync] ACT Open market={full.Id} '{full.Name}' event={full.Event.Id} ladder={ladder} outcomes={full.Runners.Count}");

            // The ladder window opens only after the preload ends. It takes a null ladder when the
            // preload failed or there was no session. Without the ladder flag the market opens in
            // its own window, with no preload.
            if (ladder)
                _windows.OpenLadder(full, await PreloadLadderAsync(full));
            else
                _windows.OpenTennis(full);

            return true;
        }

        // Best effort: a failed preload leaves the window to do its own first
        // ladder read.
        private async Task<StockLadder?> PreloadLadderAsync(StockMarket market)
        {
            // With no stock there is nothing to preload, and the window does its own read.
            IStock? stock = _session.Current;
            if (stock is null) { return null; }

            try
            {
                return await stock.GetLadderAsync(market.Id);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"[MOP][PreloadLadderAsync] Failed to preload the ladder for {market.Id}; the window will read it");

                return null;
            }
        }

        // TENNIS sizing is the Tennis provider's own window: its grid holds
        // margins, not stakes, and its language is not the ladder's.
        public async Task<bool> OpenTennisAsync(StockMarket market,
                                                INotificationShow? view = null)
        {
            Busy(true);

            try
            {
                // Unlike OpenAsync, the catch below covers the whole open, the window call
                // included.
                StockMarket? full = await HeldAsync(market);

                if (full is null)
                {
                    view?.Show(NotificationType.Warning,
                        Loc.T("Main_MarketGone_Title"), Loc.T("Main_MarketGone"));

                    return false;
                }

                _logger.Info($"[MOP][OpenTennisAsync] {full.Id} '{full.Name}' game={full.Event.GameId} outcomes={full.Runners.Count}");

                _windows.OpenTennis(full);

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"[MOP][OpenTennisAsync] Failed to open {market.Id}");

                view?.Show(NotificationType.Error, "Failed to open market", ex.Message);

                return false;
            }
            finally
            {
                Busy(false);
            }
        }

        // The tray menu's entry: the id alone, its event asked of the stock.
        public async Task<bool> OpenByIdAsync(string marketId, bool ladder,
                                              INotificationShow? view = null)
        {
            // An empty id ends in false without showing anything.
            if (marketId.Length == 0) { return false; }

            try
            {
                StockMarket? market = await FetchAsync(marketId);

                if (market is null)
                {
                    _logger.Info($"[MOP][OpenByIdAsync] market {marketId} is closed");

                    view?.Show(NotificationType.Warning,
                        Loc.T("Main_MarketGone_Title"), Loc.T("Main_MarketGone"));

                    return false;
                }

                // OpenAsync reloads the fetched market again through HeldAsync, this time keyed by
                // its event.
                return await OpenAsync(market, ladder, view);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"[MOP][OpenByIdAsync] Failed to open market {marketId}");

                view?.Show(NotificationType.Error, "Failed to open market", ex.Message);

                return false;
            }
        }

        // A grid I/U reads the outcome names off the held event - the column
        // layout and the row merging; a bare market leaves them blank.
        // Null when the stock says the market is gone.
        private async Task<StockMarket?> HeldAsync(StockMarket market)
        {
            StockMarketManager? markets = _session.Markets;

            if (markets is null)
            {
                _logger.Warn($"[MOP][HeldAsync] No session to hold market {market.Id}");

                return null;
            }

            // Asked by event and id, so the manager can hold the market together with its event.
            StockMarket? full = await markets.GetMarketAsync(market.Event, market.Id);

            if (full is null)
            {
                _logger.Warn($"[MOP][HeldAsync] Market {market.Id} of event {market.Event.Id} not found");

                return null;
            }

            // An empty runner list is only logged, and the market still opens.
            if (full.Runners.Count == 0)
            {
                _logger.Warn($"[MOP][HeldAsync] Market {full.Id} is held without runners");
            }

            return full;
        }

        public async Task<StockMarket?> FetchAsync(string marketId)
        {
            StockMarketManager? markets = _session.Markets;

            // No session reads as null, the same as a market the manager cannot find.
            return markets is null ? null : await markets.GetMarketAsync(marketId);
        }
    }
}
