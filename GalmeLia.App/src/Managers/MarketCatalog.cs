using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using NLog;

using GalmeLia.Stock;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Managers;

/// <summary>id → market, owned by the shell, that the panels read.
/// Every market any panel fetched is kept here; a panel asks by id and the
/// stock is read only for an id nobody has resolved yet, so adding a panel
/// with a market that is already known costs nothing.</summary>
public sealed class MarketCatalog(IStockSession session, ILogger logger) : IMarketCatalog
{
    private readonly ConcurrentDictionary<string, StockMarket> _byId = new(StringComparer.Ordinal);
    private readonly ConcurrentDictionary<string, string> _icons = new(StringComparer.Ordinal);
    private readonly ConcurrentDictionary<string, Task<StockMarket?>> _inFlight = new(StringComparer.Ordinal);

    /// <summary>Raised when a market has been stored, so a panel that asked and
    /// was told nothing can ask again.</summary>
    public event EventHandler<string>? Learned;

    /// <inheritdoc/>
    public StockMarket? Peek(string marketId) =>
        marketId is { Length: > 0 } id && _byId.TryGetValue(id, out var market) ? market : null;

    /// <summary>The market named by <paramref name="marketId"/>, fetching it once
    /// when nothing else has. Concurrent asks of the same id share one read.</summary>
    public Task<StockMarket?> GetAsync(string marketId)
    {
        if (marketId is not { Length: > 0 })
            return Task.FromResult<StockMarket?>(null);
        // A stored market answers at once; otherwise the ask joins the read already under way for
        // that id, or starts one.
        return _byId.TryGetValue(marketId, out var market)
            ? Task.FromResult<StockMarket?>(market)
            : Join(marketId);
    }

    /// <summary>Forgets the stored market and reads it again, replacing the entry,
    /// so a retry does not get the stored copy back.</summary>
    public Task<StockMarket?> RefreshAsync(string marketId)
    {
        if (marketId is not { Length: > 0 })
            return Task.FromResult<StockMarket?>(null);
        // Removed first so a fresh read answers instead of the old copy; a read already under way
        // for the id is joined rather than a second one started.
        _byId.TryRemove(marketId, out _);
        return Join(marketId);
    }

    /// <summary>Stores <paramref name="market"/> under its own id. A stronger copy
    /// is not weakened: a stored copy with state is kept, and so is one with
    /// outcomes when the new one has none.</summary>
    public void Learn(StockMarket market)
    {
        var id = market?.Id;
        if (id is not { Length: > 0 })
            return;
        // && binds tighter than ||: a stored copy with 3 outcomes is kept against a new one with
        // 0, but one with no state and no outcomes is always replaced.
        if (_byId.TryGetValue(id, out var known) &&
            (known.HasState || known.Runners.Count > 0 && market!.Runners.Count == 0))
        {
            // The kept copy still registers its picture; Learned is not raised since nothing new
            // was stored.
            LearnIcon(id, known.IconUrl ?? known.Runners.FirstOrDefault(o => o.IconUrl is { Length: > 0 })?.IconUrl);
            return;
        }
        _byId[id] = market!;
        LearnIcon(id, market!.IconUrl ?? market.Runners.FirstOrDefault(o => o.IconUrl is { Length: > 0 })?.IconUrl);
        Learned?.Invoke(this, id);
    }

    /// <inheritdoc/>
    public void Learn(IEnumerable<StockMarket> markets)
    {
        foreach (var market in markets)
            Learn(market);
    }

    /// <summary>Remembers <paramref name="url"/> as the picture of
    /// <paramref name="marketId"/>, when there is one.</summary>
    public void LearnIcon(string? marketId, string? url)
    {
        if (marketId is { Length: > 0 } id && url is { Length: > 0 })
            _icons[id] = url;
    }

    /// <summary>The picture of the market, or <see langword="null"/> when nothing
    /// stored names one. A market without its own picture takes its event's, then
    /// that of a stored market of the same event.</summary>
    public string? IconOf(string? marketId)
    {
        if (marketId is not { Length: > 0 })
            return null;
        if (_icons.TryGetValue(marketId, out var url))
            return url;
        // The event id works as a picture key because IconAsync reads the event id as a market,
        // storing its picture under that id.
        if (_byId.TryGetValue(marketId, out var market) && market.EventId is { Length: > 0 } event1)
        {
            if (_icons.TryGetValue(event1, out var eventUrl))
                return eventUrl;
            // Scans every stored market; which sibling's picture wins is left to dictionary order.
            foreach (var each in _byId.Values)
                if (string.Equals(each.EventId, event1, StringComparison.Ordinal) &&
                    _icons.TryGetValue(each.Id, out var beside))
                    return beside;
        }
        return null;
    }

    /// <summary>The picture of the market, reading the market when nothing stored
    /// names one, and then its event. <see langword="null"/> when neither has one.</summary>
    public async Task<string?> IconAsync(string? marketId)
    {
        if (IconOf(marketId) is { Length: > 0 } learned)
            return learned;
        if ((await GetAsync(marketId))?.EventId is not { Length: > 0 } event1)
            return null;
        if (IconOf(marketId) is { Length: > 0 } fetched)
            return fetched;
        // The result is unused: the read stores the event record and its picture, which the next
        // line looks up.
        await GetAsync(event1);
        return IconOf(event1) ?? IconOf(marketId);
    }

    /// <summary>Forgets every market and picture.</summary>
    public void Clear()
    {
        _byId.Clear();
        _icons.Clear();
        // Reads still under way are not cancelled; one that finishes later stores its market
        // again.
        _inFlight.Clear();
    }

    /// <summary>The stored markets of one event, so a panel can be built with its
    /// siblings without reading the stock again.</summary>
    public IReadOnlyList<StockMarket> OfEvent(string? eventId)
    {
        return eventId is { Length: > 0 }
            ? [.. _byId.Values.Where(m => string.Equals(m.EventId, eventId, StringComparison.Ordinal))]
            : [];
    }

    /// <summary>Joins the read under way for the id, or starts one; a read that
    /// finished before it was stored is taken out again.</summary>
    private Task<StockMarket?> Join(string marketId)
    {
        var task = _inFlight.GetOrAdd(marketId, FetchAsync);
        if (task.IsCompleted)
            _inFlight.TryRemove(new KeyValuePair<string, Task<StockMarket?>>(marketId, task));
        return task;
    }

    /// <summary>
    /// Never throws: a failure is logged and gives null, which is not stored, so the next ask reads
    /// again once the finally has removed the entry.
    /// </summary>
    private async Task<StockMarket?> FetchAsync(string marketId)
    {
        try
        {
            if (session.Current is not { } stock)
                return null;
            var market = await stock.GetMarketAsync(marketId);
            // Learn may keep a stronger stored copy, but the caller gets the copy just read.
            Learn(market);
            return market;
        }
        catch (Exception err)
        {
            logger.Warn(err, "Failed to read market {0}", marketId);
            return null;
        }
        finally
        {
            _inFlight.TryRemove(marketId, out _);
        }
    }
}
