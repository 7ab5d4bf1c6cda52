using System;
using System.Threading.Tasks;

using Avalonia;
using Avalonia.Controls.Notifications;

using NLog;

using GalmeLia.App.Localization;
using GalmeLia.App.ViewModels.Features;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Managers;

/// <summary>The open sequence shared by the market list and the widgets that
/// show a market: fill the outcomes when the caller hands over a partial
/// record, group the siblings of an event, open the window.</summary>
public sealed class MarketOpener(IStockSession session, IMarketCatalog catalog, ILogger logger) : IMarketOpener
{
    /// <summary>Whether an opening is under way.</summary>
    public bool IsOpening { get; private set; }

    /// <summary>Raised when <see cref="IsOpening"/> changes, so every surface that
    /// shows it -- the list and each widget -- moves in step.</summary>
    public event EventHandler? OpeningChanged;

    /// <summary>
    /// Raises OpeningChanged on every call, also when the value is unchanged.
    /// </summary>
    private void Busy(bool opening)
    {
        IsOpening = opening;
        OpeningChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Opens <paramref name="market"/> as a ladder or a grid window.
    /// <paramref name="view"/> shows the message when opening fails; absent, the
    /// failure is logged only.</summary>
    public async Task<bool> OpenAsync(StockMarket market, bool ladder, INotificationShow? view = null)
    {
        Busy(true);
        try
        {
            return await OpenCoreAsync(market, ladder, view);
        }
        finally
        {
            // In finally so an exception while opening the window still clears the flag.
            Busy(false);
        }
    }

    private async Task<bool> OpenCoreAsync(StockMarket market, bool ladder, INotificationShow? view)
    {
        var hydrated = market;
        // A record that already has outcomes opens as given; a read with no outcomes, or no
        // connected stock, leaves the partial record to open.
        if (market.Runners.Count == 0)
        {
            try
            {
                var full = await FetchAsync(market.Id);
                if (full?.Runners is { Count: > 0 })
                    hydrated = full;
            }
            catch (Exception err)
            {
                logger.Error(err, "Failed to load outcomes for {0}", market.Id);
                view?.Show(NotificationType.Error, "Failed to open market", err.Message);
                // A failed outcome read stops the open; a failed grouping below only falls back to
                // the single market.
                return false;
            }
        }

        logger.Debug("ACT Open market={0} '{1}' event={2} ladder={3} outcomes={4}", hydrated.Id, hydrated.Name, hydrated.EventId ?? "-", ladder, hydrated.Runners.Count);
        // A ladder groups by event: the event record replaces the market only
        // when it has more than one runner and is the same event.
        if (ladder
            && hydrated.EventId is { Length: > 0 } event1
            && event1 != hydrated.Id)
        {
            try
            {
                var sibling = await FetchAsync(event1);
                var count = sibling?.Runners.Count ?? 0;
                logger.Debug("ACT Group event={0} runners={1}", event1, count);
                // Example: market M of event E opens as the E record when E reads with 3 runners
                // and names E as its own event; with 1 runner, M opens alone.
                if (sibling is not null && count > 1
                    && sibling.EventId == event1)
                    hydrated = sibling;
            }
            catch (Exception err)
            {
                logger.Warn(err, "Failed to group event {0}; opening the single market", event1);
            }
        }
        if (ladder)
        {
            var opened = hydrated;
            // Awaited before the window opens; the ladder is read under the grouped record's id
            // when grouping replaced the market.
            var funds = await PreloadLadderAsync(hydrated);
            App.OpenLadderWindow(opened, funds);
        }
        else
        {
            // A grid opens the record as hydrated, with no grouping and no preload.
            App.OpenGridWindow(hydrated);
        }
        return true;
    }

    /// <summary>
    ///  One read so the ladder is loaded when the window opens; a miss falls back
    ///  to the window's own read.
    /// </summary>
    private async Task<StockLadder?> PreloadLadderAsync(StockMarket market)
    {
        if (session.Current is not { } stock)
            return null;
        try
        {
            return await stock.GetLadderAsync(market.Id);
        }
        catch (Exception err)
        {
            logger.Warn(err, "Failed to preload the ladder for {0}; the window will read it", market.Id);
            return null;
        }
    }

    /// <summary>Opens a market the caller only knows by id -- the dashboard
    /// widgets, whose state is nothing but ids. A market gone from the feed is
    /// said so instead of opening an empty window.</summary>
    public async Task<bool> OpenByIdAsync(string marketId, bool ladder, INotificationShow? view = null)
    {
        try
        {
            // This read skips the catalog's stored copy and always goes to the stock; null also
            // covers no connected stock, which shows the market-gone warning.
            var market = await FetchAsync(marketId);
            if (market is null)
            {
                view?.Show(NotificationType.Warning, Loc.T("Main_MarketGone_Title"), Loc.T("Main_MarketGone"));
                return false;
            }
            return await OpenAsync(market, ladder, view);
        }
        catch (Exception err)
        {
            logger.Error(err, "Failed to open market {0}", marketId);
            view?.Show(NotificationType.Error, "Failed to open market", err.Message);
            return false;
        }
    }

    /// <summary>Reads one market from the stock and stores it in the catalog.
    /// <see langword="null"/> when no stock is connected.</summary>
    public async Task<StockMarket?> FetchAsync(string marketId)
    {
        // Unlike the catalog's own read, failures here propagate to the caller.
        if (session.Current is not { } stock)
            return null;
        var market = await stock.GetMarketAsync(marketId);
        catalog.Learn(market);
        return market;
    }
}
