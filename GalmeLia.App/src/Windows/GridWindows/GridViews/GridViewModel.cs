/*
 * Shows a market's prices as a grid with one row per runner, each row holding a window of price
 * cells around that runner's book. Rows are created once from the market's runners, and a rebuild
 * replaces a row's Cells. With a loaded, non-empty ladder the cells follow consecutive ladder
 * steps around the best back and lay prices, with the steps between them shown as gaps. Otherwise
 * the raw book levels are listed. Changing Depth saves it to settings and rebuilds every row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using GalmeLia.App.Audio;
using GalmeLia.App.Managers;
using GalmeLia.App.Settings;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Windows.GridWindows.GridViews;

public partial class GridViewModel : MarketWindowViewModel
{
    public ObservableCollection<GridRowViewModel> Rows { get; } = new();

    /// <summary>
    /// Number of cells on each side of the centre, kept within 5 to 20.
    /// </summary>
    [ObservableProperty]
    private int _depth = 5;

    private StockLadder? _ladder;
    private int _defaultCenter;
    private readonly Dictionary<string, GridRowViewModel> _rowsByOutcome = new();

    public GridViewModel()
    {
    }

    public GridViewModel(IStockSession session, StockMarket market, ISettingManager settingManager, IBalanceService balances, ISoundService sounds, IOwnStateService ownState, IFavouriteStore favourites, IIconCache icons, IMarketCatalog catalog, ILogger logger, INotificationShow? view = null)
        : base(session, market, settingManager, balances, sounds, ownState, favourites, icons, catalog, logger, view)
    {
        // Sets the field rather than the property, so the change hook does not save or rebuild
        // during construction.
        _depth = Clamp(settingManager.Settings.GridDepth);
        foreach (GalmeLia.Stock.Markets.StockRunner runner in market.Runners)
        {
            GridRowViewModel row = new(runner.Id, runner.Title ?? runner.Id);
            _rowsByOutcome[runner.Id] = row;
            Rows.Add(row);
        }
    }

    public int MinDepth => 5;

    public int MaxDepth => 20;

    partial void OnDepthChanged(int value)
    {
        int clamped = Clamp(value);
        // Setting the clamped value runs this method again, and that second call saves and
        // rebuilds; the return skips that work for the out-of-range value.
        if (clamped != value) { Depth = clamped; return; }
        ISettingManager? settings = SettingManager;
        if (settings != null) { settings.Settings.GridDepth = clamped; settings.Save(); }
        foreach (string outcome in _rowsByOutcome.Keys) RebuildOutcome(outcome);
    }

    private static int Clamp(int value)
    {
        return Math.Clamp(value, 5, 20);
    }

    protected override void OnLadderLoaded()
    {
        if (Ladder is not StockLadder ladder) return;

        _ladder = ladder;
        // Ladder index of the step nearest 2.0 on the back side, used as the centre when a
        // runner's book has no prices on the ladder.
        _defaultCenter = ladder.IndexOf(ladder.Snap(2.0m, StockSide.Back));
        foreach (string outcome in _rowsByOutcome.Keys) RebuildOutcome(outcome);
    }

    protected override void RebuildOutcome(string runnerId)
    {
        // An unknown runner id, or a runner without a book, leaves the row unchanged.
        if (!_rowsByOutcome.TryGetValue(runnerId, out GridRowViewModel? row) || Book(runnerId) is not StockBook book) return;

        row.Cells = _ladder is StockLadder ladder && ladder.Count > 0
            ? BuildLaddered(runnerId, book, ladder, Depth, _defaultCenter)
            : BuildFallback(runnerId, book, Depth);
    }

    private static ObservableCollection<PriceCellViewModel> BuildLaddered(string runnerId, StockBook book, StockLadder ladder, int depth, int defaultCenter)
    {
        // The back price comes from the last back key and the lay price from the first lay key; a
        // key not found on the ladder (negative index) counts as absent.
        int? bII = book.Back.Count > 0 && ladder.IndexOf(book.Back.Keys.Last()) is int backIndex && backIndex >= 0 ? backIndex : null;
        int? lII = book.Lay.Count > 0 && ladder.IndexOf(book.Lay.Keys.First()) is int layIndex && layIndex >= 0 ? layIndex : null;
        bool board = bII != null || lII != null;
        if (bII == null && lII == null)
        {
            bII = defaultCenter;
            lII = defaultCenter + 1;
        }
        else
        {
            // When only one side is present, the other side goes one step beyond it, so back 10
            // with no lay gives lay 11.
            int value = bII ?? lII!.Value - 1;
            bII = value;
            value = lII ?? bII.Value + 1;
            lII = value;
        }

        // Keeps lay at least one step above back, so each index falls on only one side.
        if (lII <= bII) lII = bII + 1;

        // Example: back 10, lay 13 and depth 5 give mid 11 and indices 6 to 16, where 6–10 are
        // back, 11–12 are gaps and 13–16 are lay.
        int mid = (bII.Value + lII.Value) / 2;
        ObservableCollection<PriceCellViewModel> cells = new();
        for (int index = mid - depth; index <= mid + depth; index++)
        {
            // Indices for which the ladder gives no price are skipped, so rows near the ladder
            // ends have fewer than 2 × depth + 1 cells.
            if (ladder.At(index) is not decimal price) continue;
            if (index <= bII.Value) cells.Add(new PriceCellViewModel { RunnerId = runnerId, Side = StockSide.Back, Price = price, Size = book.Back.GetValueOrDefault(price), IsBest = board && index == bII.Value });
            else if (index >= lII.Value) cells.Add(new PriceCellViewModel { RunnerId = runnerId, Side = StockSide.Lay, Price = price, Size = book.Lay.GetValueOrDefault(price), IsBest = board && index == lII.Value });
            else cells.Add(new PriceCellViewModel { RunnerId = runnerId, Side = StockSide.Back, Price = price, IsGap = true });
        }

        return cells;
    }

    private static ObservableCollection<PriceCellViewModel> BuildFallback(string runnerId, StockBook book, int depth)
    {
        ObservableCollection<PriceCellViewModel> cells = new();
        // Reverse, Take and Reverse keep the last depth back levels in their original order; the
        // lay side takes its first depth levels.
        foreach (KeyValuePair<decimal, decimal> level in book.Back.Reverse().Take(depth).Reverse()) cells.Add(new PriceCellViewModel { RunnerId = runnerId, Side = StockSide.Back, Price = level.Key, Size = level.Value });
        foreach (KeyValuePair<decimal, decimal> level in book.Lay.Take(depth)) cells.Add(new PriceCellViewModel { RunnerId = runnerId, Side = StockSide.Lay, Price = level.Key, Size = level.Value });
        return cells;
    }
}

/// <summary>
/// One grid cell holds a price on one side and its size. Gap cells carry no size and are never
/// marked best.
/// </summary>
public sealed class PriceCellViewModel
{
    public required string RunnerId { get; init; }
    public required StockSide Side { get; init; }
    public required decimal Price { get; init; }
    public decimal Size { get; init; }
    public bool HasSize => Size > 0m;
    public bool IsBack => Side == StockSide.Back;
    public bool IsBest { get; init; }
    public bool IsGap { get; init; }
}
