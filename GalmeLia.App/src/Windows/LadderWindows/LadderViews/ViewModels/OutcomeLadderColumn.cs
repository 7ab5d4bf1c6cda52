using Avalonia.Media.Imaging;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Converters;
using GalmeLia.App.Managers;
using GalmeLia.App.Views.OrderViews;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Prices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

public partial class OutcomeLadderColumn : ObservableObject
{
    private readonly MarketWindowViewModel? _owner;
    private readonly decimal _defaultStake;
    // The one row currently flashing: a single shared timer and row reference.
    private readonly DispatcherTimer _flashTimer = new() { Interval = System.TimeSpan.FromMilliseconds(200) };
    private LadderPriceRow? _flashing;

    public OutcomeLadderColumn(string runnerId, string title, StockLadder ladder)
        : this(null, runnerId, title, ladder, 0m) { }

    // The XAML previewer needs a parameterless constructor; it shows a small
    // fixed ladder with sample sizes.
    public OutcomeLadderColumn()
        : this(null, "design", "Katie Volynets",
            new StockLadder("design", [1.25m, 1.31m, 1.52m]), 5m)
    {
        Fill(1.52m, lay: 120, back: 25, bet: 4, betIsBack: false, green: 12, backMatched: 0, layMatched: 0, traded: 12000);
        Fill(1.31m, lay: 20, back: 100, bet: 8, betIsBack: true, green: -12, backMatched: 0, layMatched: 0, traded: 3540);
        Fill(1.25m, lay: 50, back: 10, bet: 4, betIsBack: true, green: 12, backMatched: 4.23m, layMatched: 5.76m, traded: 522);
        SetPosition(true, 12, -4);
        RescaleTraded();
    }

    private void Fill(decimal price, decimal lay, decimal back, decimal bet, bool betIsBack,
        decimal green, decimal backMatched, decimal layMatched, decimal traded)
    {
        if (!ByPrice.TryGetValue(price, out var r)) return;
        r.LaySize = lay; r.BackSize = back;
        // Design data only: a size of 100 fills the bar.
        r.LayBar = (double)lay / 100d; r.BackBar = (double)back / 100d;
        r.Green = green;
        r.BackMatched = backMatched; r.LayMatched = layMatched; r.Traded = traded;
        if (betIsBack) { r.OwnBack = bet; r.OwnBackOrderId = "design"; }
        else { r.OwnLay = bet; r.OwnLayOrderId = "design"; }
    }

    public OutcomeLadderColumn(MarketWindowViewModel? owner, string runnerId, string title, StockLadder ladder, decimal defaultStake, string? iconUrl = null)
    {
        // The owner is passed in because _owner is not assigned yet. The task is not awaited, so
        // the icon may arrive after the constructor returns.
        LoadIcon(owner, iconUrl);
        _owner = owner;
        _defaultStake = defaultStake;
        // The field is set directly so OnStakeChanged does not run during construction and nothing
        // is pushed as the owner's LastStake.
        _stake = defaultStake;
        RunnerId = runnerId;
        Title = title;
        if (owner is not null)
        {
            // First paint straight from the shared state; every later change
            // arrives through OnOwnerPropertyChanged below.
            _oneClick = owner.OneClick;
            _stakeIsLiability = owner.StakeIsLiability;
            _keepInPlay = owner.KeepInPlay;
            _cancelUnmatched = owner.CancelUnmatched;
            _showPresets = owner.ShowPresets;
            _showOrderPanel = owner.ShowOrderPanel;
            owner.PropertyChanged += OnOwnerPropertyChanged;
        }

        // Without an owner the traded column is shown.
        _showTraded = owner?.ShowTraded ?? true;
        LoadPresets(owner?.StakePresets ?? []);
        Rows = BuildRows(ladder);
        // Prices[0] is the lowest price on an ascending ladder. ByPrice is filled by BuildRows
        // just above. An empty ladder leaves no anchor.
        AnchorRow = ladder.Count > 0 ? ByPrice[ladder.Prices[0]] : null;
        // The tick stops the timer itself, which makes each flash one-shot.
        _flashTimer.Tick += (_, _) =>
        {
            _flashTimer.Stop();
            if (_flashing is { } showing) showing.IsLastTraded = false;
            _flashing = null;
        };
    }

    // Ascending ladder -> highest price first.
    private ObservableCollection<LadderPriceRow> BuildRows(StockLadder ladder)
    {
        var rows = new ObservableCollection<LadderPriceRow>();
        ByPrice.Clear();
        // Walking from the end puts the highest price in the first row.
        for (int i = ladder.Count - 1; i >= 0; i--)
        {
            var p = ladder.Prices[i];
            var row = new LadderPriceRow(RunnerId, p,
                p.ToString("F" + ladder.DecimalsAt(i), System.Globalization.CultureInfo.InvariantCulture));
            rows.Add(row);
            ByPrice[p] = row;
        }
        return rows;
    }

    // Rebuilds the rows for a new ladder, carrying over the traded volume
    // and the anchor price.
    public void SetLadder(StockLadder ladder)
    {
        // Only prices with traded volume are carried over.
        var kept = Rows.Where(r => r.Traded > 0).ToDictionary(r => r.Price, r => r.Traded);
        // Captured before the rows are replaced, because AnchorRow still points at a row from the
        // old ladder.
        var anchor = AnchorRow?.Price;
        // The flashing row belongs to the old ladder, so it is dropped before the tick could clear
        // a row that is no longer shown.
        _flashTimer.Stop();
        _flashing = null;

        Rows = BuildRows(ladder);
        foreach (var (price, traded) in kept)
            if (ByPrice.TryGetValue(price, out var row)) row.Traded = traded;
        // Runs after the carried volume is restored, so bars and the total reflect it.
        RescaleTraded();
        // When the old anchor price is not on the new ladder, the closest price is used instead.
        AnchorRow = anchor is { } target ? NearestRow(target) : null;
        BookChanged();
    }

    // Lights the row at a traded price until the timer clears it.
    public void FlashTraded(decimal price)
    {
        if (!ByPrice.TryGetValue(price, out var row)) return;
        // One row lit at a time.
        if (_flashing is { } earlier && !ReferenceEquals(earlier, row))
            earlier.IsLastTraded = false;
        _flashing = row;
        row.IsLastTraded = true;
        // Stopping and starting again restarts the 200 ms interval, so a row hit by repeated
        // trades stays lit until 200 ms after the last one.
        _flashTimer.Stop();
        _flashTimer.Start();
    }

    public string RunnerId { get; }
    public string Title { get; }

    // Fetched once and kept on this column.
    [ObservableProperty] public partial Bitmap? Icon { get; set; }
    [ObservableProperty] public partial bool IsShown { get; set; }

    private async Task LoadIcon(MarketWindowViewModel? owner, string? url)
    {
        if (owner?.Icons is { } icons && !string.IsNullOrEmpty(url))
            Icon = await icons.GetAsync(url);
    }
    /// <summary>
    /// Null when the owner is not a LadderViewModel, and Siblings is then empty.
    /// </summary>
    private LadderViewModel? Ladder => _owner as LadderViewModel;

    /// All outcome columns of the ladder, for switching runners.
    public IReadOnlyList<OutcomeLadderColumn> Siblings =>
        Ladder?.AllColumns ?? System.Array.Empty<OutcomeLadderColumn>();

    [RelayCommand]
    private void PickRunner(OutcomeLadderColumn picked) => Ladder?.PickRunner(this, picked);

    // Shared settings, mirrored from the market window and pushed back to it.
    [ObservableProperty] private bool _oneClick;
    [ObservableProperty] private bool _stakeIsLiability;
    [ObservableProperty] private bool _keepInPlay;
    [ObservableProperty] private bool _cancelUnmatched;

    partial void OnOneClickChanged(bool value) => Push(o => { o.OneClick = value; });

    partial void OnStakeIsLiabilityChanged(bool value)
    {
        Push(o => { o.StakeIsLiability = value; });
        OnPropertyChanged(nameof(StakeModeLetter));
        OnPropertyChanged(nameof(StakeModeBrush));
        OnPropertyChanged(nameof(StakeIsPayout));
    }

    partial void OnKeepInPlayChanged(bool value)
    {
        Push(o => { o.KeepInPlay = value; });
        OnPropertyChanged(nameof(CancelsInPlay));
        OnPropertyChanged(nameof(KeepInPlayBrush));
    }

    partial void OnCancelUnmatchedChanged(bool value)
    {
        Push(o => { o.CancelUnmatched = value; });
        OnPropertyChanged(nameof(KeepsUnmatched));
        OnPropertyChanged(nameof(CancelUnmatchedBrush));
    }

    // "Keep in play?" — whether the market window offers keeping open bets
    // when the market goes in play.
    public bool CanKeepInPlay => _owner?.CanKeepInPlay ?? false;

    // Whether the market window offers cancelling unmatched bets.
    public bool CanCancelUnmatched => _owner?.CanCancelUnmatched ?? false;

    /// Two explicit choices, so neither state reads as a silent default.
    public bool CancelsInPlay => !KeepInPlay;
    public bool KeepsUnmatched => !CancelUnmatched;
    public Avalonia.Media.IBrush KeepInPlayBrush =>
        ThemeBrush.Get(KeepInPlay ? "Icon.On" : "SemiColorText2");
    public Avalonia.Media.IBrush CancelUnmatchedBrush =>
        ThemeBrush.Get(CancelUnmatched ? "Icon.On" : "SemiColorText2");

    [RelayCommand]
    private void UseKeepInPlay() => KeepInPlay = true;

    [RelayCommand]
    private void UseCancelInPlay() => KeepInPlay = false;

    [RelayCommand]
    private void UseKeepUnmatched() => CancelUnmatched = false;

    [RelayCommand]
    private void UseCancelUnmatched() => CancelUnmatched = true;

    // Letter and colour of the current stake mode.
    public string StakeModeLetter => StakeIsLiability ? "L" : "S";
    public Avalonia.Media.IBrush StakeModeBrush =>
        ThemeBrush.Get(StakeIsLiability ? "Ladder.LayText" : "Ladder.BackText");

    // True when the stake is a payout rather than a liability.
    public bool StakeIsPayout => !StakeIsLiability;

    [RelayCommand]
    private void UseStake() => StakeIsLiability = false;

    [RelayCommand]
    private void UseLiability() => StakeIsLiability = true;

    // Shared display preferences write through to the market window, which
    // notifies the other ladders.
    private void Push(System.Action<MarketWindowViewModel> set)
    {
        // Without the _mirroring check, a change applied from the owner would run the On...Changed
        // hook and write the same value back to the owner while it is still raising its own
        // change.
        if (!_mirroring && _owner is { } o) set(o);
    }

    // Set while applying the owner's change, so it is not pushed back.
    private bool _mirroring;

    private void OnOwnerPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (_owner is not { } o) return;
        // Reset in finally so that a throwing setter cannot leave every later Push silenced.
        _mirroring = true;
        try
        {
            switch (e.PropertyName)
            {
                case nameof(MarketWindowViewModel.OneClick): OneClick = o.OneClick; break;
                // Stake's change hook still runs here, but its Push is skipped while mirroring.
                case nameof(MarketWindowViewModel.LastStake): Stake = o.LastStake; break;
                case nameof(MarketWindowViewModel.StakeIsLiability): StakeIsLiability = o.StakeIsLiability; break;
                case nameof(MarketWindowViewModel.KeepInPlay): KeepInPlay = o.KeepInPlay; break;
                case nameof(MarketWindowViewModel.CancelUnmatched): CancelUnmatched = o.CancelUnmatched; break;
                case nameof(MarketWindowViewModel.ShowPresets): ShowPresets = o.ShowPresets; break;
                case nameof(MarketWindowViewModel.ShowOrderPanel): ShowOrderPanel = o.ShowOrderPanel; break;
                case nameof(MarketWindowViewModel.ShowTraded): ShowTraded = o.ShowTraded; break;
                case nameof(MarketWindowViewModel.StakePresets): LoadPresets(o.StakePresets); break;
            }
        }
        finally { _mirroring = false; }
    }

    public ObservableCollection<StakePreset> StakePresets { get; } = new();

    private void LoadPresets(IReadOnlyList<decimal> values)
    {
        StakePresets.Clear();
        foreach (var value in values) StakePresets.Add(new StakePreset(value));
        MarkPreset();
    }

    private void MarkPreset()
    {
        // Plain decimal equality, so 5 and 5.00 both match a preset of 5.
        foreach (var preset in StakePresets) preset.IsSelected = preset.Value == Stake;
    }

    // Buffered as invariant text, so partial input such as "5." survives
    // typing and the parse always sees an invariant separator.
    private string? _stakeText;
    // Set while typing, so pushing the parsed value back through Stake does
    // not rewrite the text under the caret.
    private bool _typingStake;

    public string StakeText
    {
        // Formatted lazily and cached until OnStakeChanged clears it, for example 12.5 shows as
        // "12.5" and 3 as "3".
        get => _stakeText ??= Stake.ToString("0.##", CultureInfo.InvariantCulture);
        set
        {
            _stakeText = value ?? string.Empty;
            // Unparsable text stays in the buffer and leaves Stake unchanged. A negative value is
            // stored as 0. NumberStyles.Number also accepts group separators, so "1,000" parses as
            // 1000.
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var parsed))
            {
                // With this flag set, OnStakeChanged keeps the typed text instead of reformatting
                // it. Without it, "5." would turn into "5" under the caret.
                _typingStake = true;
                try { Stake = parsed < 0m ? 0m : parsed; }
                finally { _typingStake = false; }
            }
            OnPropertyChanged(nameof(StakeText));
        }
    }

    /// <summary>
    /// Steps by 1 and keeps two decimals. StakeDown stops at 0, so 0.5 goes to 0.
    /// </summary>
    [RelayCommand]
    private void StakeUp() => Stake = decimal.Round(Stake + 1m, 2);

    [RelayCommand]
    private void StakeDown()
    {
        var value = decimal.Round(Stake - 1m, 2);
        Stake = value < 0m ? 0m : value;
    }

    [ObservableProperty] private bool _showPresets = true;

    partial void OnShowPresetsChanged(bool value) => Push(o => { o.ShowPresets = value; });

    // The order entry panel; turning it off gives the ladder the window's
    // full height.
    [ObservableProperty] private bool _showOrderPanel = true;

    partial void OnShowOrderPanelChanged(bool value) => Push(o => { o.ShowOrderPanel = value; });

    /// This outcome's price rows, rebuilt only when a new ladder arrives;
    /// every redraw in between is a book change against the same rows.
    [ObservableProperty] private ObservableCollection<LadderPriceRow> _rows = new();

    public Dictionary<decimal, LadderPriceRow> ByPrice { get; } = new();

    /// The row the ladder centres on.
    [ObservableProperty] public partial LadderPriceRow? AnchorRow { get; set; }

    // The stake is remembered by this column; the selected preset follows it.
    [ObservableProperty] private decimal _stake;

    /// Pushed after every change, so the other outcomes reuse the value.
    partial void OnStakeChanged(decimal value)
    {
        MarkPreset();
        Push(o => { o.LastStake = value; });
        // Stake and the preset mark are already updated, so only the text refresh is skipped.
        if (_typingStake) return; // do not reformat what is being typed
        _stakeText = null;
        OnPropertyChanged(nameof(StakeText));
    }

    /// The lay and back shares shown in the header bars.
    [ObservableProperty] public partial decimal LayHeader { get; set; }
    [ObservableProperty] public partial decimal BackHeader { get; set; }
    public double LayHeaderBar => (double)LayHeader;
    public double BackHeaderBar => (double)BackHeader;

    partial void OnLayHeaderChanged(decimal value) => OnPropertyChanged(nameof(LayHeaderBar));
    partial void OnBackHeaderChanged(decimal value) => OnPropertyChanged(nameof(BackHeaderBar));

    /// The painted ladder's revision — every redraw bumps it and the cells
    /// read it, so one integer notification replaces one per row.
    [ObservableProperty] public partial int MapRevision { get; set; }

    /// The book changed — the cells' wake-up for a redraw.
    public void BookChanged() => MapRevision++;

    [ObservableProperty] private bool _showTraded = true;

    /// Scales each row's traded bar to the largest traded volume on the
    /// ladder and totals the volume.
    public void RescaleTraded()
    {
        decimal top = 0m, total = 0m;
        foreach (var r in Rows) { total += r.Traded; if (r.Traded > top) top = r.Traded; }
        // Each bar is a share of the busiest price, e.g. traded 12000, 3540 and 522 give 1, 0.295
        // and 0.0435. When nothing has traded, all bars are 0 and there is no division by zero.
        foreach (var r in Rows) r.TradedBar = top > 0 ? (double)(r.Traded / top) : 0d;
        TotalTraded = total;
    }

    /// The outcome's total traded volume.
    [ObservableProperty] public partial decimal TotalTraded { get; set; }
    public string TotalTradedText => Compact(TotalTraded);

    partial void OnTotalTradedChanged(decimal value) => OnPropertyChanged(nameof(TotalTradedText));

    /// Compact volume text: 452 · 1.2K · 103K · 4.6M.
    private static string Compact(decimal value)
    {
        // Zero or less shows nothing. 103400 shows "103.4K" and 4600000 shows "4.6M".
        if (value <= 0) return string.Empty;
        if (value >= 1_000_000) return (value / 1_000_000).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        if (value >= 1_000) return (value / 1_000).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        return value.ToString("0", CultureInfo.InvariantCulture);
    }

    /// Both shares in one write: the split is lay : back stakes, zero
    /// when the book holds no stake either way yet.
    public void SetWeight(decimal back, decimal lay)
    {
        // Example: back 30, lay 10 gives a lay share of 0.25 and a back share of 0.75.
        var sum = back + lay;
        LayHeader = sum > 0 ? lay / sum : 0m;
        BackHeader = sum > 0 ? back / sum : 0m;
    }

    // The P/L bar's fill follows the number's own sign — profit reads green,
    // loss red.
    public Avalonia.Media.IBrush WinBrush => ThemeBrush.Get(ProfitIfWin >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");
    public Avalonia.Media.IBrush LoseBrush => ThemeBrush.Get(ProfitIfLose >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");

    /// The projected profit if the outcome wins or loses.
    [ObservableProperty] public partial decimal ExpectedIfWin { get; set; }
    [ObservableProperty] public partial decimal ExpectedIfLose { get; set; }
    [ObservableProperty] public partial bool HasExpected { get; set; }
    public Avalonia.Media.IBrush ExpectedWinBrush => ThemeBrush.Get(ExpectedIfWin >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");
    public Avalonia.Media.IBrush ExpectedLoseBrush => ThemeBrush.Get(ExpectedIfLose >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");

    partial void OnExpectedIfWinChanged(decimal value) => OnPropertyChanged(nameof(ExpectedWinBrush));
    partial void OnExpectedIfLoseChanged(decimal value) => OnPropertyChanged(nameof(ExpectedLoseBrush));

    /// False blanks the two numbers.
    public void SetExpected(bool has, StockPnl expected)
    {
        // The numbers are stored even when has is false.
        ExpectedIfWin = expected.IfWin;
        ExpectedIfLose = expected.IfLose;
        HasExpected = has;
    }

    // ---- Staged orders. ---------------------------------------------------

    // The staging panel stacks the newest order at the top.
    public ObservableCollection<OrderModel> Drafts { get; } = new();

    public ObservableCollection<OwnOrderViewModel> Orders { get; } = new();

    // The confirmed match stream — seeded in bulk at open, then fed live.
    public ObservableCollection<TradeViewModel> Trades { get; } = new();

    /// The previewed leg under the cursor — not staged, not sent.
    private StockPositionLeg? _hover;

    /// Previews a leg at the row under the cursor; nothing is staged or sent.
    public void ShowPreview(StockSide side, LadderPriceRow? row)
    {
        if (row is null || _owner is not { } owner) { ClearPreview(); return; }
        // The owner is known here, so the fallback is its DefaultStake.
        var size = SizeFor(side, row.Price, Stake > 0m ? Stake : owner.DefaultStake);
        if (size <= 0m) { ClearPreview(); return; }
        _hover = new StockPositionLeg { Side = side, Price = row.Price, Size = size };
        StagedChanged?.Invoke();
    }

    public void ClearPreview()
    {
        // Skips the event when there was no preview to clear.
        if (_hover is null) return;
        _hover = null;
        StagedChanged?.Invoke();
    }

    /// Raised when the staged drafts or the preview change.
    public event System.Action? StagedChanged;

    /// The drafts with a size and a price above 1, plus the preview leg.
    public IReadOnlyList<StockPositionLeg> Staged()
    {
        // Capacity is one extra for the preview. Drafts with no size or with odds of 1 or less are
        // left out.
        var staged = new List<StockPositionLeg>(Drafts.Count + 1);
        foreach (var draft in Drafts)
            if (draft.Size > 0 && draft.Price > 1m)
                staged.Add(new StockPositionLeg { Side = draft.Side, Price = draft.Price, Size = draft.Size });
        if (_hover is { } h) staged.Add(h);
        return staged;
    }

    // ---- This outcome's position. ---------------------------------------

    [ObservableProperty] public partial bool HasPosition { get; set; }
    [ObservableProperty] public partial decimal ProfitIfWin { get; set; }
    [ObservableProperty] public partial decimal ProfitIfLose { get; set; }

    partial void OnProfitIfWinChanged(decimal value) => OnPropertyChanged(nameof(WinBrush));
    partial void OnProfitIfLoseChanged(decimal value) => OnPropertyChanged(nameof(LoseBrush));

    public void SetPosition(bool has, decimal ifWin, decimal ifLose)
    {
        HasPosition = has;
        ProfitIfWin = ifWin;
        ProfitIfLose = ifLose;
    }

    /// The row whose price is closest to the target.
    public LadderPriceRow? NearestRow(decimal target)
    {
        // The strict < keeps the first of two equally close rows, which is the higher price
        // because rows descend. No rows gives null.
        LadderPriceRow? best = null;
        var bestDist = decimal.MaxValue;
        foreach (var row in Rows)
        {
            var d = System.Math.Abs(row.Price - target);
            if (d < bestDist) { bestDist = d; best = row; }
        }
        return best;
    }

    /// Adds or drops one own order's row — the windows own the bulk load
    /// and the live stream, so every state change routes here.
    public void SyncOrder(OwnOrderViewModel order, bool listed)
    {
        // Orders of other runners are ignored, and an order already listed is not added twice.
        if (order.RunnerId != RunnerId) return;
        var held = Orders.Contains(order);
        if (listed && !held) Orders.Insert(0, order);       // newest first
        else if (!listed && held) Orders.Remove(order);
    }

    /// Stacks a trade by its matching time, newest first.
    public void AddTrade(TradeViewModel trade)
    {
        if (trade.RunnerId != RunnerId) return;
        var at = trade.MatchedAt ?? System.DateTimeOffset.MinValue;
        int i = 0;
        while (i < Trades.Count && (Trades[i].MatchedAt ?? System.DateTimeOffset.MinValue) >= at) i++;
        Trades.Insert(i, trade);
    }

    // ---- Row clicks: sent straight away in one-click mode, staged
    // otherwise. ------------------------------------------------------------

    [RelayCommand]
    private void BackAt(LadderPriceRow? row) => AddDraft(StockSide.Back, row);

    [RelayCommand]
    private void LayAt(LadderPriceRow? row) => AddDraft(StockSide.Lay, row);

    /// Cancels the row's own back order, or else its lay order.
    [RelayCommand]
    private void CancelBetRow(LadderPriceRow? row)
    {
        // The back order id wins whenever the row holds one. A null row cancels nothing.
        if ((row?.HasOwnBack == true ? row.OwnBackOrderId : row?.OwnLayOrderId) is { } one)
            _owner?.CancelById(one);
    }

    /// Moves the row's own back, or else its lay, to another row's price.
    public void MoveBet(LadderPriceRow from, LadderPriceRow to)
    {
        var id = from.HasOwnBack ? from.OwnBackOrderId : from.OwnLayOrderId;
        // Fire-and-forget. A row with no own order moves nothing.
        if (id is not null) _ = _owner?.MoveOrderAsync(id, to.Price);
    }

    /// One confirmed order, cancelled through the window's own command.
    [RelayCommand]
    private void CancelOrder(OwnOrderViewModel? order)
    { if (order is not null) _owner?.CancelCommand.Execute(order); }

    [RelayCommand]
    private void PickStake(StakePreset? preset)
    {
        if (preset is not null) Stake = preset.Value;
    }

    private void AddDraft(StockSide side, LadderPriceRow? row)
    {
        if (row is null) return;
        // This reads as Stake > 0 ? Stake : (owner's DefaultStake ?? _defaultStake), so a zero
        // stake falls back to a default and the constructor's stake is used only without an owner.
        var amount = Stake > 0m ? Stake : _owner?.DefaultStake ?? _defaultStake;
        // In liability mode a lay amount of 10 at 3.0 becomes a size of 10 / 2 = 5.00 with
        // liability 10. A back, or any bet in stake mode, uses the amount itself as the size.
        Place(side, row.Price, SizeFor(side, row.Price, amount), Liability(side, amount));
    }

    // ---- The hedge leg: lays when the win side is ahead, backs otherwise,
    // sized so both outcomes end level at the clicked price. ----------------

    [RelayCommand]
    private void GreenAt(LadderPriceRow? row)
    {
        // Prices of 1 or less are refused because the hedge divides by the price.
        if (row is null || !HasPosition || row.Price <= 1m) return;
        // A zero gap picks Back, but the stake is then 0 and the check below returns before
        // anything is staged or sent.
        var side = ProfitIfWin - ProfitIfLose > 0 ? StockSide.Lay : StockSide.Back;
        // Hedge stake is the P/L gap divided by the price, rounded toward zero so the leg is never
        // larger than the gap. Example: ifWin 12, ifLose -4, price 2.0 gives 16 / 2 = 8.00 laid,
        // which leaves 4 on both outcomes.
        var stake = Math.Round(Math.Abs(ProfitIfWin - ProfitIfLose) / row.Price, 2, MidpointRounding.ToZero);
        // Logged before the zero-stake check, so refused greens are traced too.
        _owner?.Trace($"ACT GreenAt outcome={RunnerId} price={row.Price} side={side} " +
            $"stake={stake} ifWin={ProfitIfWin} ifLose={ProfitIfLose} " +
            $"draft={(_greenDraft != null && Drafts.Contains(_greenDraft) ? "yes" : "no")}");
        if (stake <= 0) return;
        // The open green draft is reused only while it is still on the panel.
        if (_greenDraft is { } open && Drafts.Contains(open))
        {
            // A second green moves the open green draft instead of stacking
            // another leg.
            open.Side = side;
            open.Price = row.Price;
            open.Size = stake;
            _owner?.RevealOrders();
            return;
        }
        if (_owner is not { } owner) return;
        // One-click mode sends the hedge at once; otherwise it is staged.
        if (owner.OneClick) { _ = SendGreenAsync(owner, side, row.Price, stake); return; }
        _greenDraft = Stage(side, row.Price, stake, 0m, HedgeSize);
    }

    /// The hedge size at a given price, for the staged green leg.
    private decimal HedgeSize(decimal price) => price > 1m
            ? Math.Round(Math.Abs(ProfitIfWin - ProfitIfLose) / price, 2, MidpointRounding.ToZero) : 0m;

    private async Task SendGreenAsync(MarketWindowViewModel owner, StockSide side, decimal price, decimal stake)
    {
        // Falls back to staging the leg when the hedge was not sent.
        if (!await owner.HedgeAsync(RunnerId, Title, side, price, stake))
            _greenDraft = Stage(side, price, stake, 0m, HedgeSize);
    }

    private void Place(StockSide side, decimal price, decimal stake, decimal liability)
    {
        // A one-click send does not pass the liability.
        if (_owner is { } owner && owner.OneClick) { _ = SendNow(owner, side, price, stake); return; }
        Stage(side, price, stake, liability);
    }

    private async Task SendNow(MarketWindowViewModel owner, StockSide side, decimal price, decimal stake)
    {
        var outcome = await owner.SendOrderAsync(RunnerId, Title, side, price, stake, owner.KeepInPlay);
        // Only a rejection re-stages the bet, and without its liability. Any other outcome counts
        // as sent.
        if (outcome == SendOutcome.Rejected) Stage(side, price, stake);
    }

    // In liability mode a lay amount is the liability, so the stake is
    // amount / (odds - 1).
    private decimal SizeFor(StockSide side, decimal price, decimal amount)
        => Liability(side, amount) > 0m && price > 1m ? Math.Round(amount / (price - 1m), 2, MidpointRounding.ToZero) : amount;

    private decimal Liability(StockSide side, decimal amount)
        => StakeIsLiability && side == StockSide.Lay ? amount : 0m;

    // ---- Drafts on the staging panel. -----------------------------------

    private OrderModel? _greenDraft;

    private OrderModel Stage(StockSide side, decimal price, decimal stake, decimal liability = 0m,
        System.Func<decimal, decimal>? hedge = null)
    {
        var draft = new OrderModel(price, stake, side, _owner?.OrderLadder, liability, hedge);
        draft.RemoveRequested += OnDraftRemoved;
        draft.SendRequested += OnDraftSend;
        draft.PropertyChanged += OnDraftChanged;
        // The new draft goes to index 0, so the newest is on top.
        Drafts.Insert(0, draft); // newest first
        _owner?.RevealOrders();
        StagedChanged?.Invoke();
        return draft;
    }

    private void OnDraftChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only these properties change a staged leg.
        if (e.PropertyName is nameof(OrderModel.Price) or nameof(OrderModel.Size) or nameof(OrderModel.Side)) StagedChanged?.Invoke();
    }

    private void OnDraftRemoved(object? sender, System.EventArgs e)
    {
        if (sender is OrderModel draft) Drop(draft);
    }

    /// <summary>
    /// IsBusy stops a second send of the same draft while the first await is still pending. The
    /// draft is dropped only on success, so a failed send leaves it staged.
    /// </summary>
    private async void OnDraftSend(object? sender, System.EventArgs e)
    {
        if (sender is not OrderModel draft || _owner is not { } owner || draft.IsBusy) return;
        draft.IsBusy = true;
        try
        {
            // The green draft goes out as a hedge, and every other draft as a normal order.
            if (ReferenceEquals(draft, _greenDraft))
            {
                if (await owner.HedgeAsync(RunnerId, Title, draft.Side, draft.Price, draft.Size))
                    Drop(draft);
            }
            else if (await owner.SendOrderAsync(RunnerId, Title, draft.Side, draft.Price, draft.Size, owner.KeepInPlay) != SendOutcome.Rejected)
                Drop(draft);
        }
        finally { draft.IsBusy = false; }
    }

    private void Drop(OrderModel draft)
    {
        // Unhooked so that a removed draft can no longer send or remove itself through this
        // column.
        draft.RemoveRequested -= OnDraftRemoved;
        draft.SendRequested -= OnDraftSend;
        draft.PropertyChanged -= OnDraftChanged;
        Drafts.Remove(draft);
        // Clearing this lets the next green stage a fresh draft.
        if (ReferenceEquals(draft, _greenDraft)) _greenDraft = null;
        StagedChanged?.Invoke();
    }
}
