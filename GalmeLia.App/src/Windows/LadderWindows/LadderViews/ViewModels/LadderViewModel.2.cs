/*
 * Runs a multi-column price ladder for one market, with one column per outcome (runner).
 * OnLadderLoaded builds the columns; the first MaxColumns are shown and the rest are hidden. Book
 * updates go through RebuildOutcome, which sums back and lay sizes per rung, sets depth bars and
 * best-price flags, and centres the column on the spread. Own orders, fills and green values go
 * through RecomputeOutcome, which snaps off-ladder prices to the nearest rung. Every handler looks
 * its column up in _columnsByOutcome and returns quietly when the lookup fails, so nothing updates
 * until the ladder has loaded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Audio;
using GalmeLia.App.Managers;
using GalmeLia.App.Settings;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.App.Windows.MarketWindows.Toolbar;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.App.Views.PositionViews;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

public class LadderViewModel : MarketWindowViewModel
{
    StockLadder? _ladder;

    /// <summary>
    /// Fills Columns with two columns built without arguments. They are not added to AllColumns or
    /// _columnsByOutcome, so no outcome handler ever updates them.
    /// </summary>
    public LadderViewModel()
    {
        Columns.Add(new OutcomeLadderColumn());
        Columns.Add(new OutcomeLadderColumn());
    }

    public const int MaxColumns = 4;

    /// <summary>
    /// The visible subset, in display order. Each column's IsShown flag records whether it is in
    /// this list.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<OutcomeLadderColumn> Columns { get; } = [];

    /// <summary>
    /// Every outcome's column, in runner order. AddColumn takes hidden columns from here.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<OutcomeLadderColumn> AllColumns { get; } = [];

    readonly Dictionary<string, OutcomeLadderColumn> _columnsByOutcome = [];

    /// <summary>
    /// Runner ids that have already been centred once. A true result from HashSet.Add marks an
    /// outcome's first non-empty book.
    /// </summary>
    readonly HashSet<string> _spreadCentered = [];

    // With PinSpread on, recentring anchors are collected per outcome and applied
    // together when the anchor timer fires.
    readonly Dictionary<string, LadderPriceRow> _pendingAnchors = [];

    /// <summary>
    /// Debounces PinSpread recentring, so a burst of book updates moves the ladder at most once per
    /// 400 ms.
    /// </summary>
    readonly DispatcherTimer _anchorTimer = new() { Interval = TimeSpan.FromMilliseconds(400) };

    public LadderViewModel(
        IStockSession session,
        StockMarket market,
        ISettingManager settingManager,
        IBalanceService balances,
        ISoundService sounds,
        IOwnStateService ownState,
        IFavouriteStore favourites,
        IIconCache icons,
        IMarketCatalog catalog,
        ILogger logger,
        INotificationShow? view = null)
        : base(session, market, settingManager, balances, sounds, ownState, favourites, icons, catalog, logger, view)
    {
        _anchorTimer.Tick += (_, _) => FlushAnchors();
    }

    public int OutcomeCount => Market.Runners.Count;

    public GalmeLia.Stock.Markets.StockMarket ShownMarket => Market;

    /// <summary>
    /// Example: with 6 outcomes and 4 shown, the MaxColumns cap makes this false; with 2 outcomes
    /// and 2 shown, nothing is left to add.
    /// </summary>
    public bool CanAddColumn => Columns.Count < MaxColumns && Columns.Count < AllColumns.Count;
    public bool CanCloseColumn => Columns.Count > 1;
    public bool HasHiddenColumns => AllColumns.Count > Columns.Count;

    protected override void OnLadderLoaded()
    {
        _ladder = Ladder;
        Market.Ladder = Ladder;

        if (_ladder is null)
            return;

        _logger.Debug("ACT Ladder columns market={0} runners={1}", Market.Id, Market.Runners.Count);

        foreach (var runner in Market.Runners)
        {
            // Copied to a local so the StagedChanged lambda captures only the id string.
            var runnerId = runner.Id;
            var column = new OutcomeLadderColumn(this, runner.Id, runner.Title ?? runner.Id, _ladder, DefaultStake, runner.IconUrl);
            column.StagedChanged += () => RefreshExpected(runnerId);
            _columnsByOutcome[runner.Id] = column;
            AllColumns.Add(column);
            if (Columns.Count < MaxColumns)
            {
                column.IsShown = true;
                Columns.Add(column);
            }
            // The book is built before own state, so rows already hold sizes when own orders and
            // fills are applied.
            RebuildOutcome(runner.Id);
            RecomputeOutcome(runner.Id);
        }

        ColumnsChanged();
    }

    protected override void OnLadderChanged()
    {
        var ladder = Ladder;
        if (ladder is null)
            return;

        _ladder = ladder;
        Market.Ladder = ladder;

        // Every column is switched to the new ladder, then its book and own state are redrawn
        // against the new rungs.
        foreach (var (runnerId, column) in _columnsByOutcome)
        {
            column.SetLadder(ladder);
            RebuildOutcome(runnerId);
            RecomputeOutcome(runnerId);
        }
    }

    protected override void OnPinSpreadToggled()
    {
        if (!PinSpread)
        {
            _anchorTimer.Stop();
            _pendingAnchors.Clear();
            return;
        }
        // Rebuilding every outcome queues a recentre for each one already centred. The flush then
        // applies them at once rather than after the timer delay.
        foreach (var runnerId in _columnsByOutcome.Keys)
            RebuildOutcome(runnerId);
        FlushAnchors();
    }

    protected override void OnClosed()
    {
        _anchorTimer.Stop();
        _pendingAnchors.Clear();
    }

    void FlushAnchors()
    {
        // Stopping first keeps the tick from firing again. Ids without a column are skipped.
        _anchorTimer.Stop();
        foreach (var (runnerId, row) in _pendingAnchors)
            if (_columnsByOutcome.TryGetValue(runnerId, out var column))
                column.AnchorRow = row;
        _pendingAnchors.Clear();
    }

    void ColumnsChanged()
    {
        OnPropertyChanged(nameof(CanAddColumn));
        OnPropertyChanged(nameof(CanCloseColumn));
        OnPropertyChanged(nameof(HasHiddenColumns));
    }

    [RelayCommand]
    void AddColumn()
    {
        // Shows the first hidden column in AllColumns order. It does nothing at the column cap or
        // when no column is hidden.
        if (!CanAddColumn || AllColumns.FirstOrDefault(c => !c.IsShown) is not { } column)
            return;

        column.IsShown = true;
        Columns.Add(column);
        ColumnsChanged();
    }

    [RelayCommand]
    void CloseColumn(OutcomeLadderColumn? column)
    {
        // At least one column always stays visible. Remove returns false for a column that is not
        // shown, which also ends the call.
        if (column is null || !CanCloseColumn || !Columns.Remove(column))
            return;

        column.IsShown = false;   // back to the hidden columns
        ColumnsChanged();
    }

    /// <summary>
    /// Puts picked in host's place. Example: with Columns [A,B,C], host A and picked C give
    /// [C,B,A]. A hidden D gives [D,B,C], with A hidden. The shown count does not change, so
    /// ColumnsChanged is not raised.
    /// </summary>
    public void PickRunner(OutcomeLadderColumn host, OutcomeLadderColumn picked)
    {
        if (picked is null || ReferenceEquals(host, picked))
            return;

        var position = Columns.IndexOf(host);
        if (position < 0)
            return;

        var shown = Columns.IndexOf(picked);
        if (shown >= 0)
        {
            // Already on screen: the two columns swap places.
            Columns[position] = picked;
            Columns[shown] = host;
            return;
        }

        host.IsShown = false;   // the host goes back to the hidden columns
        picked.IsShown = true;
        Columns[position] = picked;
    }

    /// <summary>
    /// Sums size times price over the first depth entries in enumeration order; a depth of zero or
    /// less sums them all. Example: (2.0,10),(2.5,4) with depth 1 gives 20.
    /// </summary>
    static decimal Contracts(IEnumerable<KeyValuePair<decimal, decimal>> rungs, int depth)
    {
        decimal sum = 0;
        var i = 0;
        foreach (var (price, size) in rungs)
        {
            if (depth > 0 && i == depth)
                break;
            sum += size * price;
            i++;
        }
        return sum;
    }

    protected override void RebuildOutcome(string runnerId)
    {
        if (!_columnsByOutcome.TryGetValue(runnerId, out var column) || Book(runnerId) is not { } book || _ladder is not { } ladder)
            return;

        var backSizes = new Dictionary<decimal, decimal>();
        var laySizes = new Dictionary<decimal, decimal>();
        decimal maxSize = 0;

        // Only prices that are rungs count, and repeated prices add up.
        foreach (var (price, size) in book.Back)
            if (OnLadder(ladder, price, "book back"))
                backSizes[price] = backSizes.GetValueOrDefault(price) + size;

        foreach (var (price, size) in book.Lay)
            if (OnLadder(ladder, price, "book lay"))
                laySizes[price] = laySizes.GetValueOrDefault(price) + size;

        // Both sides share one maximum, so bars compare across back and lay. Example: a max of 200
        // and a row back size of 50 give a BackBar of 0.25.
        foreach (var size in backSizes.Values)
            maxSize = Math.Max(maxSize, size);
        foreach (var size in laySizes.Values)
            maxSize = Math.Max(maxSize, size);

        // Back starts at its best price (its first key), and Lay is reversed so it also starts at
        // its best price (its last key). Both weights therefore count outward from the spread.
        column.SetWeight(Contracts(book.Back, WeightDepth), Contracts(book.Lay.Reverse(), WeightDepth));

        // The best prices come from the raw book, but only when some on-ladder size exists. If the
        // best price is off the ladder, no row matches it and no best flag is set.
        decimal? bestBack = backSizes.Count > 0 ? book.Back.Keys.First() : null;
        decimal? bestLay = laySizes.Count > 0 ? book.Lay.Keys.Last() : null;

        foreach (var row in column.Rows)
        {
            var backSize = backSizes.GetValueOrDefault(row.Price);
            var laySize = laySizes.GetValueOrDefault(row.Price);

            row.BackSize = backSize;
            row.LaySize = laySize;
            row.BackBar = maxSize > 0 ? (double)(backSize / maxSize) : 0;
            row.LayBar = maxSize > 0 ? (double)(laySize / maxSize) : 0;
            row.IsBackBest = backSize > 0 && row.Price == bestBack;
            row.IsLayBest = laySize > 0 && row.Price == bestLay;
        }

        column.RescaleTraded();
        column.BookChanged();

        // With both sides empty there is nothing to centre on, and the outcome stays uncentred for
        // a later book.
        if (bestBack is null && bestLay is null)
        {
            _logger.Debug("ACT Centre skipped outcome={0} rows={1}: book empty", runnerId, column.Rows.Count);
            return;
        }

        var centered = _spreadCentered.Add(runnerId);
        _logger.Debug("ACT Centre outcome={0} bestBack={1} bestLay={2} first={3} pin={4}", runnerId, bestBack, bestLay, centered, PinSpread);

        // Each outcome is centred once, on its first non-empty book; with PinSpread on
        // it is recentred on every book.
        if (!PinSpread && !centered)
            return;

        // Example: bestBack 2.0 and bestLay 2.1 give mid 2.05, snapped to the nearest row. With
        // one side missing, mid is that side's price.
        var anchorAt = bestBack ?? bestLay!.Value;
        var mid = (anchorAt + (bestLay ?? bestBack!.Value)) / 2m;
        var anchor = column.NearestRow(mid);
        if (anchor is null)
        {
            _logger.Debug("ACT Centre outcome={0} mid={1}: no rung", runnerId, mid);
            return;
        }

        _logger.Debug("ACT Centre outcome={0} mid={1} anchor={2}", runnerId, mid, anchor.Price);
        // The first centring is applied at once and drops any queued anchor. Later recentres
        // overwrite the queued one, and the running timer is left alone, so the flush lands at
        // most one interval after the first queued anchor.
        if (centered)
        {
            _pendingAnchors.Remove(runnerId);
            column.AnchorRow = anchor;
        }
        else
        {
            _pendingAnchors[runnerId] = anchor;
            if (!_anchorTimer.IsEnabled)
                _anchorTimer.Start();
        }
    }

    // True when the price is a rung of the ladder; logs it otherwise.
    bool OnLadder(StockLadder ladder, decimal price, string what)
    {
        if (ladder.IndexOf(price) >= 0)
            return true;
        _logger.Debug("OFF-LADDER {0} price={1} market={2}", what, price, Market.Id);
        return false;
    }

    // Snaps a price to the nearest rung of the ladder, logging prices that are off it.
    // Used for the per-rung own/fill volumes below.
    decimal? Rung(StockLadder ladder, decimal price, string what)
    {
        // Example: for rungs [2.0,2.02,2.04] and price 2.03, lo ends at 2 (up 2.04, down 2.02); a
        // tie goes up. Below every rung, lo is 0 and down equals up. Above every rung, lo is the
        // last index. An empty ladder yields null.
        if (ladder.IndexOf(price) >= 0) return price;
        var prices = ladder.Prices;
        if (prices.Count == 0) return null;
        // Binary search for the first rung >= price, then pick whichever neighbour is nearest.
        var lo = 0; var hi = prices.Count - 1;
        while (lo < hi) { var mid = (lo + hi) / 2; if (prices[mid] < price) lo = mid + 1; else hi = mid; }
        var up = prices[lo];
        var down = lo > 0 ? prices[lo - 1] : up;
        var nearest = Math.Abs(up - price) <= Math.Abs(price - down) ? up : down;
        _logger.Debug("OFF-LADDER {0} price={1} rung={2} market={3}", what, price, nearest, Market.Id);
        return nearest;
    }

    /// <summary>
    /// Stages this column's orders into the market, then refreshes every column, not just this one,
    /// from its runner's state.
    /// </summary>
    void RefreshExpected(string runnerId)
    {
        if (_columnsByOutcome.TryGetValue(runnerId, out var column))
            Market.Stage(runnerId, column.Staged());

        foreach (var (otherId, otherColumn) in _columnsByOutcome)
        {
            var runner = Market.Runner(otherId);
            if (runner is not null)
                otherColumn.SetExpected(runner.Resting.Any() || runner.Staged.Count > 0, runner.Expected);
        }
    }

    // Own/matched/green keyed by PRICE, which is what the ladder rows are.
    protected override void RecomputeOutcome(string runnerId)
    {
        if (!_columnsByOutcome.TryGetValue(runnerId, out var column))
            return;
        if (Market.Runner(runnerId) is not { } runner || _ladder is not { } ladder)
            return;

        // Remaining sizes are summed per rung, and the first order's id seen at that rung is kept.
        var ownBackByPrice = new Dictionary<decimal, (decimal Size, string OrderId)>();
        var ownLayByPrice = new Dictionary<decimal, (decimal Size, string OrderId)>();
        foreach (var order in OwnOrders.Values)
        {
            // Skips orders for other runners, orders with nothing remaining, and orders that are
            // not working.
            if (order.RunnerId != runnerId || order.SizeRemaining <= 0 || !order.IsWorking)
                continue;
            if (Rung(ladder, order.Price, "own order") is not { } rung)
                continue;

            var target = order.Side == StockSide.Back ? ownBackByPrice : ownLayByPrice;
            target[rung] = target.TryGetValue(rung, out var p)
                ? (p.Size + order.SizeRemaining, p.OrderId)
                : (order.SizeRemaining, order.OrderId);
        }

        var backFillByPrice = new Dictionary<decimal, decimal>();
        var layFillByPrice = new Dictionary<decimal, decimal>();
        foreach (var trade in runner.Trades)
        {
            if (Rung(ladder, trade.Price, "fill") is not { } rung)
                continue;
            // Fills are summed per rung, separately for back and lay.
            var target = trade.Side == StockSide.Back ? backFillByPrice : layFillByPrice;
            target[rung] = target.GetValueOrDefault(rung) + trade.Size;
        }

        var position = runner.Position;
        var hasTrades = runner.HasTrades;

        foreach (var row in column.Rows)
        {
            var own = ownBackByPrice.TryGetValue(row.Price, out var ownLay) ? ownLay : default;
            var ownLayVal = ownLayByPrice.TryGetValue(row.Price, out ownLay) ? ownLay : default;
            row.OwnBack = own.Size;
            row.OwnBackOrderId = own.OrderId;
            row.OwnLay = ownLayVal.Size;
            row.OwnLayOrderId = ownLayVal.OrderId;
            row.BackMatched = backFillByPrice.GetValueOrDefault(row.Price);
            row.LayMatched = layFillByPrice.GetValueOrDefault(row.Price);
            // Green is null until the runner has trades, so rows show no value rather than zero.
            row.Green = hasTrades ? runner.Green(row.Price) : null;
        }

        // Position over all matched trades of the runner.
        column.SetPosition(hasTrades, position.IfWin, position.IfLose);
        // Also refreshes expected values on every column.
        RefreshExpected(runnerId);
    }

    protected override void OnLastTrade(StockLastTrade trade)
    {
        if (!_columnsByOutcome.TryGetValue(trade.RunnerId, out var column))
            return;

        // The last trade's size is added to its rung's traded volume.
        if (trade.Size > 0 && column.ByPrice.TryGetValue(trade.Price, out var row))
        {
            row.Traded += trade.Size;
            column.RescaleTraded();
        }

        column.FlashTraded(trade.Price);
    }

    protected override void OnTradedLoaded(IReadOnlyList<StockTradedLevel> levels) => SetTraded(levels);

    protected override void OnTraded(IReadOnlyList<StockTradedLevel> levels) => SetTraded(levels);

    // Sets each rung's traded volume to the level's size, logging levels off the ladder.
    void SetTraded(IReadOnlyList<StockTradedLevel> levels)
    {
        if (_ladder is not { } ladder)
            return;

        // Grouping by runner lets each column rescale once per batch. Levels for unknown runners
        // are skipped, and rows not listed keep their previous traded value.
        foreach (var group in levels.GroupBy(l => l.RunnerId))
        {
            if (!_columnsByOutcome.TryGetValue(group.Key, out var column))
                continue;

            foreach (var level in group)
            {
                if (column.ByPrice.TryGetValue(level.Price, out var row))
                    row.Traded = level.Size;
                else
                    OnLadder(ladder, level.Price, "traded volume");
            }

            column.RescaleTraded();
        }
    }

    protected override void OnOrderClassified(OwnOrderViewModel order, bool listed)
    {
        if (_columnsByOutcome.TryGetValue(order.RunnerId, out var column))
            column.SyncOrder(order, listed);
    }

    protected override void OnTradeAdded(TradeViewModel trade)
    {
        if (_columnsByOutcome.TryGetValue(trade.RunnerId, out var column))
            column.AddTrade(trade);
    }
}
