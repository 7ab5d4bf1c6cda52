/*
 * Drives a betting-style price ladder with one column per market runner, where each row is a price
 * rung carrying book depth, traded volume, own resting orders, drafts and matched amounts. Once
 * the base class supplies a ladder, OnLadderLoaded builds every column. The overridden hooks then
 * refill rows: RebuildOutcome copies the market book into them, and RecomputeOutcome copies the
 * runner's own orders, drafts and trades. Up to four columns are visible in Columns, and the rest
 * wait in AllColumns to be added or swapped in. Recentering a column on the spread is batched
 * through a 400 ms timer, so frequent book updates do not make the view jump.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Threading;
using NLog;
using GalmeLia.App.Audio;
using GalmeLia.App.Favourites;
using GalmeLia.App.Icons;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using System.Text.Json;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

public partial class LadderViewModel : MarketWindowViewModel
{
    /// <summary>
    /// Cached copy of the base Ladder, null until the ladder is loaded; RebuildOutcome,
    /// RecomputeOutcome and SetTraded do nothing while it is null.
    /// </summary>
    private StockLadder _ladder;

    public const int MaxColumns = 4;

    /// <summary>
    /// Visible columns in display order; each member has IsShown set, and AllColumns keeps every
    /// runner's column in runner order.
    /// </summary>
    public ObservableCollection<RunnerLadderColumn> Columns { get; } = new();
    public ObservableCollection<RunnerLadderColumn> AllColumns { get; } = new();
    private readonly Dictionary<string, RunnerLadderColumn> _columnsByOutcome = new();
    /// <summary>
    /// Runner ids already centered once; a runner's first centering happens immediately even when
    /// PinSpread is off.
    /// </summary>
    private readonly HashSet<string> _spreadCentered = new();
    /// <summary>
    /// Latest anchor row per runner waiting for the timer; later book updates overwrite earlier
    /// ones, so only the last anchor in a batch is applied.
    /// </summary>
    private readonly Dictionary<string, LadderPriceRow> _pendingAnchors = new();
    private readonly DispatcherTimer _anchorTimer = new() { Interval = TimeSpan.FromMilliseconds(400) };

    /// <summary>
    /// Builds two default-constructed columns and wires no timer handler, so FlushAnchors never
    /// runs from the timer on this instance.
    /// </summary>
    public LadderViewModel()
        : base()
    {
        Columns.Add(new RunnerLadderColumn());
        Columns.Add(new RunnerLadderColumn());
    }

    public LadderViewModel(IStockSession session, StockMarket market, ISettingManager settingManager, IBalanceService balances, ISoundService sounds, SmartManager smartManager,
        IFavouriteStore favourites, IIconCache icons, ILogger logger, IWindowManager windows, INotificationShow view = null)
        : base(session, market, settingManager, balances, sounds, smartManager, favourites, icons, logger, windows, view)
    {
        _anchorTimer.Tick += (_, _) => FlushAnchors();
    }

    public int OutcomeCount => Market.Runners.Count;

    public StockMarket ShownMarket => Market;

    /// <summary>
    /// With three runners and three columns shown this is false, even though MaxColumns allows
    /// four.
    /// </summary>
    public bool CanAddColumn => Columns.Count < MaxColumns && Columns.Count < AllColumns.Count;

    public bool CanCloseColumn => Columns.Count > 1;

    public bool HasHiddenColumns => AllColumns.Count > Columns.Count;

    /// <summary>
    /// For each runner it creates a column, subscribes its draft changes to RecomputeOutcome, shows
    /// the first four, and fills its rows from the book and from own orders before raising the
    /// button flags once.
    /// </summary>
    protected override void OnLadderLoaded()
    {
        _ladder = Ladder;
        if (_ladder is null) return;
        _logger.Debug($"[LVM][OnLadderLoaded] ACT Ladder columns market={Market.Id} runners={Market.Runners.Count}");
        foreach (var runner in Market.Runners)
        {
            var column = new RunnerLadderColumn(this, runner.Id, runner.Title ?? runner.Id, _ladder, DefaultStake);
            column.Attach(runner);
            var id = runner.Id;
            column.DraftsChanged += () => RecomputeOutcome(id);
            _columnsByOutcome[runner.Id] = column;
            AllColumns.Add(column);
            if (Columns.Count < MaxColumns)
            {
                column.IsShown = true;
                Columns.Add(column);
            }

            RebuildOutcome(runner.Id);
            RecomputeOutcome(runner.Id);
        }

        ColumnsChanged();
    }

    /// <summary>
    /// Rung prices may differ on the new ladder, so every column is rebound and then both book and
    /// own-order rows are recomputed.
    /// </summary>
    protected override void OnLadderChanged()
    {
        if (Ladder is not { } ladder) return;
        _ladder = ladder;
        foreach (var (id, column) in _columnsByOutcome)
        {
            column.SetLadder(ladder);
            RebuildOutcome(id);
            RecomputeOutcome(id);
        }
    }

    /// <summary>
    /// Turning the pin off drops queued anchors; turning it on rebuilds every runner, which queues
    /// fresh anchors, then flushes them at once instead of waiting for the timer.
    /// </summary>
    protected override void OnPinSpreadToggled()
    {
        if (!PinSpread)
        {
            _anchorTimer.Stop();
            _pendingAnchors.Clear();
            return;
        }

        foreach (var id in _columnsByOutcome.Keys) RebuildOutcome(id);
        FlushAnchors();
    }

    protected override void OnAgeTick()
    {
        // Hidden columns are aged too, so their trades are current when shown again.
        foreach (var column in AllColumns)
            foreach (var trade in column.Trades) trade.TickAge();
    }

    protected override void OnClosed()
    {
        _anchorTimer.Stop();
        _pendingAnchors.Clear();
        foreach (var column in AllColumns) column.Detach();
        Market.ClearDrafts();
    }

    /// <summary>
    /// Stopping the timer first makes each started batch produce a single flush.
    /// </summary>
    private void FlushAnchors()
    {
        _anchorTimer.Stop();
        foreach (var (id, row) in _pendingAnchors)
        {
            if (_columnsByOutcome.TryGetValue(id, out var column)) column.AnchorRow = row;
        }
        _pendingAnchors.Clear();
    }

    private void ColumnsChanged()
    {
        OnPropertyChanged(nameof(CanAddColumn));
        OnPropertyChanged(nameof(CanCloseColumn));
        OnPropertyChanged(nameof(HasHiddenColumns));
    }

    [RelayCommand]
    private void AddColumn()
    {
        if (!CanAddColumn) return;
        // The first hidden column in AllColumns order is appended at the end of Columns.
        var next = AllColumns.FirstOrDefault(c => !c.IsShown);
        if (next is null) return;
        next.IsShown = true;
        Columns.Add(next);
        ColumnsChanged();
    }

    [RelayCommand]
    private void CloseColumn(RunnerLadderColumn column)
    {
        // The last visible column cannot be closed, and a column not in Columns is ignored.
        if (column is null || !CanCloseColumn) return;
        if (!Columns.Remove(column)) return;
        column.IsShown = false;
        ColumnsChanged();
    }

    /// <summary>
    /// Puts picked in host's slot without changing the column count. If picked is already visible
    /// the two swap places: with Columns [A,B], host A and picked B the result is [B,A]. Otherwise
    /// host is hidden: picked hidden C gives [C,B].
    /// </summary>
    public void PickRunner(RunnerLadderColumn host, RunnerLadderColumn picked)
    {
        if (picked is null || ReferenceEquals(host, picked)) return;

        var hostIdx = Columns.IndexOf(host);
        if (hostIdx < 0) return;

        var duplicate = Columns.IndexOf(picked);
        if (duplicate >= 0)
        {
            Columns[hostIdx] = picked;
            Columns[duplicate] = host;
            return;
        }

        host.IsShown = false;
        picked.IsShown = true;
        Columns[hostIdx] = picked;
    }

    /// <summary>
    /// Sums size times price over the first depth entries in the book's enumeration order; depth
    /// zero or below takes all. Entries (2.0,10),(2.2,5) with depth 1 give 20.
    /// </summary>
    private static decimal Contracts(IEnumerable<KeyValuePair<decimal, decimal>> rungs, int depth)
    {
        var total = 0m;
        var i = 0;
        foreach (var (price, size) in rungs)
        {
            if (depth > 0 && i == depth) break;
            total += size * price;
            i++;
        }

        return total;
    }

    /// <summary>
    /// Sums book sizes at prices found on the ladder and scales both sides' bars against the single
    /// largest size. With a max of 50, a back size of 25 gives BackBar 0.5. Weights come from the
    /// unfiltered book.
    /// </summary>
    protected override void RebuildOutcome(string runnerId)
    {
        if (!_columnsByOutcome.TryGetValue(runnerId, out var column)) return;
        if (Book(runnerId) is not { } book || _ladder is not { } ladder) return;

        var back = new Dictionary<decimal, decimal>();
        var lay = new Dictionary<decimal, decimal>();
        foreach (var (price, size) in book.Back)
            if (OnLadder(ladder, price)) back[price] = back.GetValueOrDefault(price) + size;
        foreach (var (price, size) in book.Lay)
            if (OnLadder(ladder, price)) lay[price] = lay.GetValueOrDefault(price) + size;

        var max = 0m;
        foreach (var size in back.Values)
            if (size > max) max = size;
        foreach (var size in lay.Values)
            if (size > max) max = size;

        column.SetWeight(Contracts(book.Back, WeightDepth), Contracts(book.Lay, WeightDepth));

        // Best markers exist only when that side has on-ladder depth, and a row is flagged only if
        // it has size at exactly the best price.
        decimal? top = back.Count > 0 ? book.BestBack : null;
        decimal? bottom = lay.Count > 0 ? book.BestLay : null;
        foreach (var row in column.Rows)
        {
            var backSize = back.GetValueOrDefault(row.Price);
            var laySize = lay.GetValueOrDefault(row.Price);
            row.BackSize = backSize;
            row.LaySize = laySize;
            row.BackBar = max > 0 ? (double)(backSize / max) : 0;
            row.LayBar = max > 0 ? (double)(laySize / max) : 0;
            row.IsBackBest = backSize > 0 && row.Price == top;
            row.IsLayBest = laySize > 0 && row.Price == bottom;
        }

        column.RescaleTraded();
        column.BookChanged();

        if (top is null && bottom is null) return;
        // Add returns true only the first time, so later updates recenter only while PinSpread is
        // on, and then through the timer.
        var first = _spreadCentered.Add(runnerId);
        if (!PinSpread && !first) return;

        // The midpoint of the best prices, or the one present if a side is empty: top 2.0 and
        // bottom 2.04 give 2.02; only bottom 3.0 gives 3.0.
        var mid = ((top ?? bottom!.Value) + (bottom ?? top!.Value)) / 2m;
        var anchor = column.NearestRow(mid);
        if (anchor is null) return;
        if (first)
        {
            // Seed once on open.
            _pendingAnchors.Remove(runnerId);
            column.AnchorRow = anchor;
            return;
        }

        // Queued rather than applied, so repeated book updates within the timer interval collapse
        // into one anchor move.
        _pendingAnchors[runnerId] = anchor;
        if (!_anchorTimer.IsEnabled) _anchorTimer.Start();
    }

    /// <summary>
    /// Prices off the ladder are dropped from the book rows rather than snapped to the nearest
    /// rung.
    /// </summary>
    private bool OnLadder(StockLadder ladder, decimal price)
        => ladder.IndexOf(price) >= 0;

    /// <summary>
    /// Updates every column, not just runnerId's. A column counts as working when its runner has
    /// drafts or a live order with an unmatched remainder; a missing runner clears it.
    /// </summary>
    private void RefreshExpected(string runnerId)
    {
        foreach (var (id, column) in _columnsByOutcome)
        {
            var outcome = Market.Runner(id);
            if (outcome is null)
            {
                column.SetExpected(false, default);
                continue;
            }

            var working = outcome.Drafts.Count > 0 || outcome.Orders.Any(o => o.Status.IsLive() && o.Size - o.Matched > 0);
            column.SetExpected(working, outcome.Expected);
        }
    }

    /// <summary>
    /// Rows whose price has no entry in a map get zero size and a null id, because TryGetValue
    /// yields the default tuple.
    /// </summary>
    protected override void RecomputeOutcome(string runnerId)
    {
        if (!_columnsByOutcome.TryGetValue(runnerId, out var column)) return;
        if (Market.Runner(runnerId) is not { } runner || _ladder is not { } ladder) return;

        var resting = RestingByRung(runner, StockSide.Back, ladder);
        var restingLay = RestingByRung(runner, StockSide.Lay, ladder);
        var drafted = DraftsByRung(runner, StockSide.Back, ladder);
        var draftedLay = DraftsByRung(runner, StockSide.Lay, ladder);
        var matched = MatchedByRung(runner, StockSide.Back, ladder);
        var matchedLay = MatchedByRung(runner, StockSide.Lay, ladder);
        // Green is computed only when some order has trades, and is null otherwise.
        var traded = runner.Orders.Any(o => o.Trades.Count > 0);

        foreach (var row in column.Rows)
        {
            resting.TryGetValue(row.Price, out var own);
            restingLay.TryGetValue(row.Price, out var ownLay);
            row.OwnBack = own.Size;
            row.OwnBackOrderId = own.OrderId;
            row.OwnLay = ownLay.Size;
            row.OwnLayOrderId = ownLay.OrderId;
            drafted.TryGetValue(row.Price, out var draft);
            draftedLay.TryGetValue(row.Price, out var draftLay);
            row.DraftBack = draft.Size;
            row.DraftLay = draftLay.Size;
            // A back draft's id wins when both sides have a draft on the same rung.
            row.DraftId = draft.OrderId ?? draftLay.OrderId;
            row.BackMatched = matched.GetValueOrDefault(row.Price);
            row.LayMatched = matchedLay.GetValueOrDefault(row.Price);
            // Green is computed only once some order has trades; until then every row gets null.
            row.Green = traded ? runner.Green(row.Price) : null;
        }

        column.SetPosition(traded, runner.IfWin, runner.IfLose);
        RefreshExpected(runnerId);
    }

    /// <summary>
    /// Only live orders count, each by its unmatched remainder snapped to the nearest rung.
    /// </summary>
    private Dictionary<decimal, (decimal Size, string OrderId)> RestingByRung(StockRunner runner, StockSide side, StockLadder ladder)
    {
        var byRung = new Dictionary<decimal, (decimal, string)>();
        foreach (var order in runner.Orders)
        {
            if (order.Side != side) continue;
            if (!order.Status.IsLive()) continue;
            AddResting(byRung, ladder, order.Price, order.Size - order.Matched, order.OrderId);
        }

        return byRung;
    }

    private Dictionary<decimal, (decimal Size, string OrderId)> DraftsByRung(StockRunner runner, StockSide side, StockLadder ladder)
    {
        var byRung = new Dictionary<decimal, (decimal, string)>();
        foreach (var draft in runner.Drafts)
        {
            if (draft.Side != side) continue;
            if (draft.CustomOrderId is not { } id) continue;
            AddResting(byRung, ladder, draft.Price, draft.Size, id);
        }

        return byRung;
    }

    private static void AddResting(Dictionary<decimal, (decimal, string)> byRung, StockLadder ladder, decimal price, decimal left, string orderId)
    {
        // Fully matched or empty orders and prices with no nearest rung are skipped. Orders X of
        // 10 and Y of 5 on one rung give (15, X), because sizes add but the first id is kept.
        if (left <= 0) return;
        if (ladder.Nearest(price) is not { } rung) return;
        if (byRung.TryGetValue(rung, out var seen))
            byRung[rung] = (seen.Item1 + left, seen.Item2);
        else
            byRung[rung] = (left, orderId);
    }

    /// <summary>
    /// Takes trades from every order whatever its status, split by the trade's own side.
    /// </summary>
    private Dictionary<decimal, decimal> MatchedByRung(StockRunner runner, StockSide side, StockLadder ladder)
    {
        var byRung = new Dictionary<decimal, decimal>();
        foreach (var trade in runner.Orders.SelectMany(o => o.Trades))
        {
            if (trade.Side != side) continue;
            AddMatched(byRung, ladder, trade.Price, trade.Size);
        }

        return byRung;
    }

    private static void AddMatched(Dictionary<decimal, decimal> byRung, StockLadder ladder, decimal price, decimal size)
    {
        if (ladder.Nearest(price) is not { } rung) return;
        byRung[rung] = byRung.GetValueOrDefault(rung) + size;
    }

    protected override void OnLastTrade(StockPublicTrade trade)
    {
        if (!_columnsByOutcome.TryGetValue(trade.RunnerId, out var column)) return;

        // Traded volume is added only when a row has exactly this price, but the flash is
        // requested either way.
        if (trade.Size > 0 && column.ByPrice.TryGetValue(trade.Price, out var row))
        {
            row.Traded += trade.Size;
            column.RescaleTraded();
        }
        column.FlashTraded(trade.Price);
    }

    protected override void OnTradedLoaded(IReadOnlyList<StockTradedLevel> levels) => SetTraded(levels);

    protected override void OnTraded(IReadOnlyList<StockTradedLevel> levels) => SetTraded(levels);

    /// <summary>
    /// Replaces, rather than adds to, the traded size of rows named in the levels; other rows keep
    /// their values, and each runner is rescaled once.
    /// </summary>
    private void SetTraded(IReadOnlyList<StockTradedLevel> levels)
    {
        if (_ladder is null) return;
        foreach (var group in levels.GroupBy(l => l.RunnerId))
        {
            if (!_columnsByOutcome.TryGetValue(group.Key, out var column)) continue;
            foreach (var level in group)
            {
                if (column.ByPrice.TryGetValue(level.Price, out var row)) row.Traded = level.Size;
            }
            column.RescaleTraded();
        }
    }

    protected override void OnOrderClassified(OwnOrderViewModel order, bool listed)
    {
        // Only waiting orders are passed to the runner's column.
        if (!order.IsWaiting) return;
        if (_columnsByOutcome.TryGetValue(order.RunnerId, out var column)) column.SyncOrder(order, listed);
    }
}
