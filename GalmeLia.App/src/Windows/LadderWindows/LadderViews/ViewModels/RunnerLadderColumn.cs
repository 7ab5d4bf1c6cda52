/*
 * Drives one runner's price column in a market ladder view. Rows are built from a StockLadder and
 * indexed by exact price in ByPrice, and that index drives flashing, carrying traded volume across
 * ladders, designer data and draft moves. Column knobs such as one-click, stake mode and
 * keep-in-play are mirrored both ways with the owning window view model: local changes go out
 * through Push, and the owner's changes are copied back under the _mirroring flag so they are not
 * pushed again. After Attach, the runner's draft, order and trade events become draft models,
 * order cards and trade rows on the UI thread. Ladder commands either send at once in one-click
 * mode or stage a draft on the runner's market, keyed by a custom order id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Icons;
using GalmeLia.App.Themes;
using GalmeLia.App.Views.OrderViews;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.Smart.Behaviours;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.App.Settings.Orders;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels
{
    /// <summary>
    /// One runner's price column within the market ladder: its own rows,
    /// prices and traded volume, and the orders, trades and drafts of its runner.
    /// </summary>
    public partial class RunnerLadderColumn : ObservableObject
    {
        /// <summary>
        /// Owner-less constructor with a zero default stake, so the knobs keep their field
        /// defaults, no icon is loaded and every owner-dependent action does nothing.
        /// </summary>
        public RunnerLadderColumn(string runnerId, string title, StockLadder ladder)
            : this(null, runnerId, title, ladder, 0m)
        {
        }

        /// <summary>Designer placeholder: a small ladder around 1.25, with a position.</summary>
        public RunnerLadderColumn()
            : this(null, "design", "Katie Volynets",
                new StockLadder("design", new[] { 1.25m, 1.31m, 1.52m }), 5m)
        {
            // Design data; each Fill call finds its row by exact price among the three ladder
            // prices.
            Fill(1.52m, 120m, 25m, 4m, false, 12m, 0, 0, 12_000);
            Fill(1.31m, 20m, 100m, 8m, true, -12m, 0, 0, 3540);
            Fill(1.25m, 50m, 10m, 4m, true, 12m, 4.23m, 5.76m, 522);
            // Gives the designer a position, which GreenAt requires before it acts.
            SetPosition(true, 12m, -4m);
            // Runs after the fills so the bars and TotalTraded reflect them: the largest value is
            // 12,000, so 3,540 gets a bar of 0.295, 522 gets 0.0435, and the total is 16,062.
            RescaleTraded();
        }

        /// <summary>
        /// Writes designer values into one row: bars are sizes divided by 100 (lay 120 gives 1.2),
        /// and the own bet goes on the back or lay side with a placeholder order id so the row
        /// shows it as an own bet.
        /// </summary>
        void Fill(decimal price, decimal lay, decimal back, decimal bet, bool betIsBack, decimal green,
            decimal backMatched, decimal layMatched, decimal traded)
        {
            // A price that is not in the ladder is skipped without error.
            if (!ByPrice.TryGetValue(price, out var row)) return;
            row.LaySize = lay;
            row.BackSize = back;
            row.LayBar = (double)lay / 100.0;
            row.BackBar = (double)back / 100.0;
            row.Green = green;
            row.BackMatched = backMatched;
            row.LayMatched = layMatched;
            row.Traded = traded;
            if (betIsBack) { row.OwnBack = bet; row.OwnBackOrderId = "design"; }
            else { row.OwnLay = bet; row.OwnLayOrderId = "design"; }
        }

        /// <summary>
        /// Null for the designer and the owner-less constructor; every owner-dependent path checks
        /// it first.
        /// </summary>
        readonly MarketWindowViewModel? _owner;
        readonly decimal _defaultStake;
        /// <summary>
        /// Set by Attach and cleared by Detach; staging, trade display and draft sends need it.
        /// </summary>
        StockRunner? _runner;
        /// <summary>
        /// The row currently highlighted as last traded; at most one row flashes at a time.
        /// </summary>
        LadderPriceRow? _flashing;
        /// <summary>
        /// Each FlashTraded restarts this timer, and its tick clears the highlight.
        /// </summary>
        readonly DispatcherTimer _flashTimer = new() { Interval = TimeSpan.FromMilliseconds(200) };

        [ObservableProperty] Bitmap? _icon;
        [ObservableProperty] bool _isShown;
        /// <summary>
        /// The knob fields from _oneClick to _showOrderPanel, and _stake, are mirrored with the
        /// owner through the generated change hooks further down.
        /// </summary>
        [ObservableProperty] bool _oneClick;
        [ObservableProperty] bool _stakeIsLiability;
        [ObservableProperty] bool _keepInPlay;
        [ObservableProperty] bool _cancelUnmatched;
        [ObservableProperty] bool _showPresets = true;
        [ObservableProperty] bool _showOrderPanel = true;
        [ObservableProperty] bool _showTraded = true;
        [ObservableProperty] decimal _stake;
        /// <summary>
        /// Replaced wholesale by SetLadder, not edited row by row.
        /// </summary>
        [ObservableProperty] ObservableCollection<LadderPriceRow> _rows = new();
        /// <summary>
        /// The row the view centres on; it moves to the nearest price when the ladder changes.
        /// </summary>
        [ObservableProperty] LadderPriceRow? _anchorRow;
        [ObservableProperty] decimal _layHeader;
        [ObservableProperty] decimal _backHeader;
        /// <summary>
        /// Only ever incremented, by BookChanged, as a redraw signal for the view.
        /// </summary>
        [ObservableProperty] int _mapRevision;
        [ObservableProperty] decimal _totalTraded;
        /// <summary>
        /// The position figures come from SetPosition; the expected figures below come from
        /// SetExpected.
        /// </summary>
        [ObservableProperty] decimal _profitIfWin;
        [ObservableProperty] decimal _profitIfLose;
        [ObservableProperty] bool _hasPosition;
        [ObservableProperty] bool _hasExpected;
        [ObservableProperty] decimal _expectedIfWin;
        [ObservableProperty] decimal _expectedIfLose;

        /// <summary>
        /// True while OnOwnerPropertyChanged copies the owner's values in, so the change hooks do
        /// not push those same values back out.
        /// </summary>
        bool _mirroring;
        /// <summary>
        /// Custom id of the hedge draft staged by GreenAt, so later green clicks update that draft
        /// instead of staging another; cleared when the draft is hidden.
        /// </summary>
        string? _greenDraftId;

        /// <summary>
        /// Rebuilt by BuildRows; keys are exact decimal prices.
        /// </summary>
        public Dictionary<decimal, LadderPriceRow> ByPrice { get; } = new();

        /// <summary>
        /// Drafts are inserted at index 0 and Trades are kept newest first; Orders lists only cards
        /// in a listed status.
        /// </summary>
        public ObservableCollection<OrderModel> Drafts { get; } = new();
        public ObservableCollection<OwnOrderViewModel> Orders { get; } = new();
        public ObservableCollection<TradeViewModel> Trades { get; } = new();

        /// <summary>
        /// The card of every order on this runner (accepted, filled and cancelled),
        /// by OrderId, to resync it with the market as it changes. Orders stay in
        /// the market; the column only shows orders on its own runner.
        /// </summary>
        readonly Dictionary<string, OwnOrderViewModel> _cards = new();

        /// <summary>
        /// Main constructor: copies the owner's knobs, subscribes to its changes, loads presets and
        /// builds the rows.
        /// </summary>
        public RunnerLadderColumn(MarketWindowViewModel? owner, string runnerId, string title, StockLadder ladder,
            decimal defaultStake, string? iconUrl = null)
        {
            // The icon task is not awaited here; Icon is set whenever the cache returns the
            // bitmap.
            LoadIcon(owner, iconUrl);
            _owner = owner;
            _defaultStake = defaultStake;
            // Backing fields are written directly so the generated change hooks do not fire, and
            // nothing is pushed back to the owner during construction.
            _stake = defaultStake;
            RunnerId = runnerId;
            Title = title;
            if (owner != null)
            {
                _oneClick = owner.OneClick;
                _stakeIsLiability = owner.StakeIsLiability;
                _keepInPlay = owner.KeepInPlay;
                _cancelUnmatched = owner.CancelUnmatched;
                _showPresets = owner.ShowPresets;
                _showOrderPanel = owner.ShowOrderPanel;
                // From here on, owner changes reach OnOwnerPropertyChanged.
                owner.PropertyChanged += OnOwnerPropertyChanged;
            }
            // Without an owner, the traded column stays shown.
            _showTraded = owner?.ShowTraded ?? true;
            LoadPresets(owner?.StakePresets ?? Array.Empty<decimal>());
            // Rows must exist before the anchor, since BuildRows fills ByPrice.
            Rows = BuildRows(ladder);
            // The anchor is the row of the ladder's first price; an empty ladder has none.
            _anchorRow = ladder.Count > 0 ? ByPrice[ladder.Prices[0]] : null;
            // The tick is a one-shot: it stops the timer and clears whichever row is flashing.
            _flashTimer.Tick += (_, _) =>
            {
                _flashTimer.Stop();
                if (_flashing != null) _flashing.IsLastTraded = false;
                _flashing = null;
            };
        }

        /// <summary>
        /// Clears ByPrice and builds rows from the ladder's last index to its first, so Rows runs
        /// in reverse of the ladder's price order. Each label uses that index's own decimals under
        /// the invariant culture, so 1.5 with two decimals reads "1.50". If a price repeats, Rows
        /// holds both rows while ByPrice keeps the one built last.
        /// </summary>
        ObservableCollection<LadderPriceRow> BuildRows(StockLadder ladder)
        {
            var rows = new ObservableCollection<LadderPriceRow>();
            ByPrice.Clear();
            for (var i = ladder.Count - 1; i >= 0; i--)
            {
                var price = ladder.Prices[i];
                var row = new LadderPriceRow(RunnerId, price,
                    price.ToString("F" + ladder.DecimalsAt(i), CultureInfo.InvariantCulture));
                rows.Add(row);
                ByPrice[price] = row;
            }
            return rows;
        }

        /// <summary>Redraw for a new ladder: new rows, traded volume kept by price.</summary>
        public void SetLadder(StockLadder ladder)
        {
            // Captures the positive traded values by price before the rows are thrown away.
            var traded = Rows.Where(r => r.Traded > 0).ToDictionary(r => r.Price, r => r.Traded);
            var oldAnchor = AnchorRow?.Price;
            // The flashing row belongs to the old rows, so the timer is stopped and the reference
            // dropped.
            _flashTimer.Stop();
            _flashing = null;
            Rows = BuildRows(ladder);
            // Values for prices that are missing from the new ladder are lost.
            foreach (var (price, value) in traded)
                if (ByPrice.TryGetValue(price, out var row))
                    row.Traded = value;
            RescaleTraded();
            // Moves the anchor to the closest new price: an old anchor of 1.33 with new rows at
            // 1.30 and 1.35 lands on 1.35, since 0.02 is less than 0.03.
            AnchorRow = oldAnchor.HasValue ? NearestRow(oldAnchor.Value) : null;
            // Bumps the revision so the view redraws with the new rows.
            BookChanged();
        }

        /// <summary>The price was just traded: flash it briefly.</summary>
        public void FlashTraded(decimal price)
        {
            // A price with no row is ignored.
            if (!ByPrice.TryGetValue(price, out var row)) return;
            // Turns off the previous row first, so only one row is highlighted.
            if (_flashing != null && _flashing != row) _flashing.IsLastTraded = false;
            _flashing = row;
            row.IsLastTraded = true;
            // Stop then Start restarts the 200 ms interval, so a run of trades keeps the row lit
            // until 200 ms after the last one.
            _flashTimer.Stop();
            _flashTimer.Start();
        }

        public string RunnerId { get; }
        public string Title { get; }

        /// <summary>
        /// Loads nothing unless the owner has an icon cache and the url is not empty.
        /// </summary>
        async Task LoadIcon(MarketWindowViewModel? owner, string? url)
        {
            if (owner?.Icons is { } cache && url is { Length: > 0 })
                Icon = await cache.GetAsync(url);
        }

        /// <summary>
        /// Null unless the owner is a LadderViewModel; then Siblings is empty and PickRunner does
        /// nothing.
        /// </summary>
        LadderViewModel? Ladder => _owner as LadderViewModel;

        /// <summary>Every runner of the ladder, for the per-column menu.</summary>
        public IReadOnlyList<RunnerLadderColumn> Siblings => (IReadOnlyList<RunnerLadderColumn>?)Ladder?.AllColumns ?? Array.Empty<RunnerLadderColumn>();

        /// <summary>Put <paramref name="picked"/> in this column's place.</summary>
        [RelayCommand]
        void PickRunner(RunnerLadderColumn picked) => Ladder?.PickRunner(this, picked);

        /// <summary>Whether this market offers the option at all.</summary>
        public bool CanKeepInPlay => _owner?.CanKeepInPlay ?? false;
        /// <summary>
        /// Like CanKeepInPlay, this is false without an owner.
        /// </summary>
        public bool CanCancelUnmatched => _owner?.CanCancelUnmatched ?? false;

        /// <summary>
        /// Settings object shared through the owner; every change made here is saved through
        /// owner.SaveSmartOrders.
        /// </summary>
        public OrderSetting? SmartOrders => _owner?.SmartOrders;

        /// <summary>Tick offset runs when on: grey when off, red for the same stake, green for equal profit.</summary>
        public IBrush TickOffsetBrush
        {
            get
            {
                var smart = SmartOrders;
                // Grey when there are no settings or the offset is off; Profit size is green, and
                // any other size uses the on colour.
                if (smart is not { TickOffset.On: true }) return ThemeBrush.Get("SemiColorText2");
                return smart.TickOffset.Size == SmartOffsetSize.Profit
                    ? ThemeBrush.Get("Ladder.GreenPos")
                    : ThemeBrush.Get("Icon.On");
            }
        }

        /// <summary>
        /// Turning the offset off passes no size, so the saved size is kept for when it is turned
        /// on again.
        /// </summary>
        [RelayCommand] void UseTickOffsetOff() => SetTickOffsetMode(false, null);
        [RelayCommand] void UseTickOffsetSameStake() => SetTickOffsetMode(true, SmartOffsetSize.Stake);
        [RelayCommand] void UseTickOffsetEqualProfit() => SetTickOffsetMode(true, SmartOffsetSize.Profit);

        /// <summary>
        /// Does nothing without settings; raises TickOffsetBrush itself because the brush is
        /// computed, not stored.
        /// </summary>
        void SetTickOffsetMode(bool on, SmartOffsetSize? size)
        {
            var smart = SmartOrders;
            if (smart == null) return;
            smart.TickOffset.On = on;
            if (size is { } s) smart.TickOffset.Size = s;
            _owner?.SaveSmartOrders();
            OnPropertyChanged(nameof(TickOffsetBrush));
        }

        public bool TrailingOn
        {
            get => SmartOrders?.Trailing.On ?? false;
            set
            {
                var smart = SmartOrders;
                // An unchanged value is neither saved nor announced.
                if (smart == null || smart.Trailing.On == value) return;
                smart.Trailing.On = value;
                _owner?.SaveSmartOrders();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Allowed ranges: tick offset 1 to 99, trailing -1 to 99.
        /// </summary>
        const int TickOffsetMin = 1;
        const int TrailingMin = -1;
        const int TicksMax = 99;

        /// <summary>
        /// _tickOffsetEmpty keeps the offset field blank after it is cleared; _trailingTyping holds
        /// a lone "" or "-" so the trailing field can show a half-typed negative.
        /// </summary>
        bool _tickOffsetEmpty;
        string? _trailingTyping;

        /// <summary>Tick offset field: empty while cleared, otherwise the saved ticks.</summary>
        public string TickOffsetText
        {
            // Without settings the field falls back to the minimum, 1.
            get => _tickOffsetEmpty
                ? string.Empty
                : (SmartOrders?.TickOffset.Ticks ?? TickOffsetMin).ToString(CultureInfo.InvariantCulture);
            set
            {
                // Only a parsed value in range is saved: "0" or "150" is rejected, and raising the
                // change makes the field read back the saved ticks.
                _tickOffsetEmpty = string.IsNullOrEmpty(value);
                if (TryParseTicks(value, TickOffsetMin, out var ticks)) SetTickOffset(ticks);
                OnPropertyChanged();
            }
        }

        /// <summary>Trailing field: keeps an empty or lone minus while typing, otherwise the saved ticks.</summary>
        public string TrailingText
        {
            // Falls back to the minimum, -1, when there are no settings.
            get => _trailingTyping ?? (SmartOrders?.Trailing.Ticks ?? TrailingMin).ToString(CultureInfo.InvariantCulture);
            set
            {
                // "-1" parses and is saved; "-2" is below the minimum, so it is not saved and the
                // field reverts to the saved ticks.
                _trailingTyping = value == "" || value == "-" ? value : null;
                if (TryParseTicks(value, TrailingMin, out var ticks)) SetTrailing(ticks);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Accepts an optional leading sign under the invariant culture, so "+3" gives 3; the
        /// result must lie between min and 99.
        /// </summary>
        static bool TryParseTicks(string? text, int min, out int ticks)
        {
            if (!int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out ticks)) return false;
            return ticks >= min && ticks <= TicksMax;
        }

        /// <summary>
        /// Clears the empty flag, saves only a changed value, and always raises the text so input
        /// such as "05" is redrawn as "5".
        /// </summary>
        void SetTickOffset(int ticks)
        {
            var smart = SmartOrders;
            if (smart == null) return;
            _tickOffsetEmpty = false;
            if (smart.TickOffset.Ticks != ticks)
            {
                smart.TickOffset.Ticks = ticks;
                _owner?.SaveSmartOrders();
            }
            OnPropertyChanged(nameof(TickOffsetText));
        }

        /// <summary>
        /// Same pattern as SetTickOffset: it ends any half-typed "-" and saves only a changed
        /// value.
        /// </summary>
        void SetTrailing(int ticks)
        {
            var smart = SmartOrders;
            if (smart == null) return;
            _trailingTyping = null;
            if (smart.Trailing.Ticks != ticks)
            {
                smart.Trailing.Ticks = ticks;
                _owner?.SaveSmartOrders();
            }
            OnPropertyChanged(nameof(TrailingText));
        }

        [RelayCommand]
        void TickOffsetUp()
        {
            // Clamped at 99, so 99 stays 99.
            if (SmartOrders is { } smart) SetTickOffset(Math.Min(smart.TickOffset.Ticks + 1, TicksMax));
        }

        [RelayCommand]
        void TickOffsetDown()
        {
            // Clamped at the minimum, so 1 stays 1.
            if (SmartOrders is { } smart) SetTickOffset(Math.Max(smart.TickOffset.Ticks - 1, TickOffsetMin));
        }

        [RelayCommand]
        void TrailingUp()
        {
            if (SmartOrders is { } smart) SetTrailing(Math.Min(smart.Trailing.Ticks + 1, TicksMax));
        }

        [RelayCommand]
        void TrailingDown()
        {
            // Clamped at -1, the lowest trailing value.
            if (SmartOrders is { } smart) SetTrailing(Math.Max(smart.Trailing.Ticks - 1, TrailingMin));
        }

        /// <summary>
        /// Inverse views of the two flags, for bindings that need the opposite sense.
        /// </summary>
        public bool CancelsInPlay => !KeepInPlay;
        public bool KeepsUnmatched => !CancelUnmatched;

        /// <summary>Red when on; stays grey when off.</summary>
        public IBrush KeepInPlayBrush => ThemeBrush.Get(KeepInPlay ? "Icon.On" : "SemiColorText2");
        public IBrush CancelUnmatchedBrush => ThemeBrush.Get(CancelUnmatched ? "Icon.On" : "SemiColorText2");

        /// <summary>
        /// Menu commands that set each flag to a fixed value; the change hooks push it to the
        /// owner.
        /// </summary>
        [RelayCommand] void UseKeepInPlay() => KeepInPlay = true;
        [RelayCommand] void UseCancelInPlay() => KeepInPlay = false;
        [RelayCommand] void UseKeepUnmatched() => CancelUnmatched = false;
        [RelayCommand] void UseCancelUnmatched() => CancelUnmatched = true;

        /// <summary>Shown under the size field: S for stake, L for liability.</summary>
        public string StakeModeLetter => StakeIsLiability ? "L" : "S";
        /// <summary>
        /// Lay text colour in liability mode, back text colour in stake mode.
        /// </summary>
        public IBrush StakeModeBrush => ThemeBrush.Get(StakeIsLiability ? "Ladder.LayText" : "Ladder.BackText");
        public bool StakeIsPayout => !StakeIsLiability;

        [RelayCommand] void UseStake() => StakeIsLiability = false;
        [RelayCommand] void UseLiability() => StakeIsLiability = true;

        /// <summary>Change this column's and push the shared knob to the window and its siblings. No-op while mirroring.</summary>
        void Push(Action<MarketWindowViewModel> set)
        {
            var owner = _owner;
            // Drops the change while mirroring, or when there is no owner to receive it.
            if (_mirroring || owner == null) return;
            set(owner);
        }

        /// <summary>
        /// The generated hooks run on every change, including mirrored ones, where Push discards
        /// them.
        /// </summary>
        partial void OnOneClickChanged(bool value) => Push(o => o.OneClick = value);

        /// <summary>
        /// Also announces the three derived stake-mode properties, which have no backing fields.
        /// </summary>
        partial void OnStakeIsLiabilityChanged(bool value)
        {
            Push(o => o.StakeIsLiability = value);
            OnPropertyChanged(nameof(StakeModeLetter));
            OnPropertyChanged(nameof(StakeModeBrush));
            OnPropertyChanged(nameof(StakeIsPayout));
        }

        partial void OnKeepInPlayChanged(bool value)
        {
            Push(o => o.KeepInPlay = value);
            OnPropertyChanged(nameof(CancelsInPlay));
            OnPropertyChanged(nameof(KeepInPlayBrush));
        }

        partial void OnCancelUnmatchedChanged(bool value)
        {
            Push(o => o.CancelUnmatched = value);
            OnPropertyChanged(nameof(KeepsUnmatched));
            OnPropertyChanged(nameof(CancelUnmatchedBrush));
        }

        partial void OnShowPresetsChanged(bool value) => Push(o => o.ShowPresets = value);

        partial void OnShowOrderPanelChanged(bool value) => Push(o => o.ShowOrderPanel = value);

        /// <summary>
        /// Re-marks the presets and pushes the stake as the owner's LastStake. While the user is
        /// typing, the cached text is kept as typed, so "2.50" is not redrawn as "2.5"; otherwise
        /// the cache is dropped and StakeText reformats.
        /// </summary>
        partial void OnStakeChanged(decimal value)
        {
            MarkPreset();
            Push(o => o.LastStake = value);
            if (_typingStake) return;
            _stakeText = null;
            OnPropertyChanged(nameof(StakeText));
        }

        /// <summary>
        /// Derived properties have no backing fields, so each source change announces them.
        /// </summary>
        partial void OnLayHeaderChanged(decimal value) => OnPropertyChanged(nameof(LayHeaderBar));
        partial void OnBackHeaderChanged(decimal value) => OnPropertyChanged(nameof(BackHeaderBar));
        partial void OnTotalTradedChanged(decimal value) => OnPropertyChanged(nameof(TotalTradedText));
        partial void OnProfitIfWinChanged(decimal value) => OnPropertyChanged(nameof(WinBrush));
        partial void OnProfitIfLoseChanged(decimal value) => OnPropertyChanged(nameof(LoseBrush));
        partial void OnExpectedIfWinChanged(decimal value) => OnPropertyChanged(nameof(ExpectedWinBrush));
        partial void OnExpectedIfLoseChanged(decimal value) => OnPropertyChanged(nameof(ExpectedLoseBrush));

        /// <summary>
        /// Copies one owner property into this column. Going through the setters fires the column's
        /// hooks and their Push calls, which _mirroring discards; finally resets the flag even if a
        /// setter throws. LastStake maps onto Stake, and ShowTraded flows only from the owner to
        /// the column, since the column has no hook that pushes it.
        /// </summary>
        void OnOwnerPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var owner = _owner;
            if (owner == null) return;
            _mirroring = true;
            try
            {
                switch (e.PropertyName)
                {
                    case nameof(MarketWindowViewModel.OneClick): OneClick = owner.OneClick; break;
                    case nameof(MarketWindowViewModel.LastStake): Stake = owner.LastStake; break;
                    case nameof(MarketWindowViewModel.StakeIsLiability): StakeIsLiability = owner.StakeIsLiability; break;
                    case nameof(MarketWindowViewModel.KeepInPlay): KeepInPlay = owner.KeepInPlay; break;
                    case nameof(MarketWindowViewModel.CancelUnmatched): CancelUnmatched = owner.CancelUnmatched; break;
                    case nameof(MarketWindowViewModel.ShowPresets): ShowPresets = owner.ShowPresets; break;
                    case nameof(MarketWindowViewModel.ShowOrderPanel): ShowOrderPanel = owner.ShowOrderPanel; break;
                    case nameof(MarketWindowViewModel.ShowTraded): ShowTraded = owner.ShowTraded; break;
                    case nameof(MarketWindowViewModel.StakePresets): LoadPresets(owner.StakePresets); break;
                }
            }
            finally { _mirroring = false; }
        }

        /// <summary>
        /// Replaces every preset, then marks the one matching the current stake.
        /// </summary>
        void LoadPresets(IReadOnlyList<decimal> values)
        {
            StakePresets.Clear();
            foreach (var value in values) StakePresets.Add(new StakePreset(value));
            MarkPreset();
        }

        /// <summary>Highlight the preset matching the column's stake.</summary>
        void MarkPreset()
        {
            // Compares exact values, so several presets with the same value are all selected.
            foreach (var preset in StakePresets) preset.IsSelected = preset.Value == Stake;
        }

        public ObservableCollection<StakePreset> StakePresets { get; } = new();

        /// <summary>
        /// Cached text of the size field; null means it is rebuilt from Stake on the next read.
        /// </summary>
        string? _stakeText;

        /// <summary>Size field: typing sets the stake, showing the stake while it is not being typed.</summary>
        public string StakeText
        {
            // Formats with up to two decimals: 2.50 shows as "2.5" and 10 as "10".
            get => _stakeText ?? (_stakeText = Stake.ToString("0.##", CultureInfo.InvariantCulture));
            set
            {
                // The text is kept as typed even when it does not parse; the stake then stays
                // unchanged.
                _stakeText = value ?? string.Empty;
                // NumberStyles.Number accepts a sign and thousands separators, so "1,000" sets
                // 1000; negative values are clamped to 0.
                if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var parsed))
                {
                    // Tells OnStakeChanged not to overwrite the text the user is typing.
                    _typingStake = true;
                    try { Stake = parsed < 0 ? 0 : parsed; }
                    finally { _typingStake = false; }
                }
                OnPropertyChanged();
            }
        }

        bool _typingStake;

        /// <summary>
        /// Steps by 1 and rounds to two decimals; StakeDown floors at 0, so 0.5 goes to 0.
        /// </summary>
        [RelayCommand] void StakeUp() => Stake = decimal.Round(Stake + 1m, 2);
        [RelayCommand] void StakeDown() => Stake = Math.Max(0m, decimal.Round(Stake - 1m, 2));

        /// <summary>Width of the weight bar for the Lay header.</summary>
        public double LayHeaderBar => (double)LayHeader;

        /// <summary>Width of the weight bar for the Back header.</summary>
        public double BackHeaderBar => (double)BackHeader;

        /// <summary>Bump the revision so the view redraws its cells.</summary>
        public void BookChanged() => MapRevision++;

        /// <summary>Rescale the traded volume bars over the rows built for this column.</summary>
        public void RescaleTraded()
        {
            // Totals the traded volume and finds the largest value over all rows in one pass.
            var max = 0m;
            var total = 0m;
            foreach (var row in Rows)
            {
                total += row.Traded;
                if (row.Traded > max) max = row.Traded;
            }
            // Each bar is traded over the largest value: 500 and 2,000 give 0.25 and 1. With
            // nothing traded, all bars are 0.
            foreach (var row in Rows) row.TradedBar = max > 0 ? (double)(row.Traded / max) : 0;
            TotalTraded = total;
        }

        /// <summary>The traded volume of the whole ladder, compacted.</summary>
        public string TotalTradedText => Compact(TotalTraded);

        /// <summary>
        /// Compacts a volume: zero or less gives "", 1,240,000 gives "1.2M", 15,300 gives "15.3K",
        /// and 999 gives "999".
        /// </summary>
        static string Compact(decimal value)
        {
            if (value <= 0) return "";
            if (value >= 1_000_000) return (value / 1_000_000).ToString("0.#", CultureInfo.InvariantCulture) + "M";
            if (value >= 1_000) return (value / 1_000).ToString("0.#", CultureInfo.InvariantCulture) + "K";
            return value.ToString("0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets each header to its share of back plus lay: back 300 and lay 100 give 0.75 and 0.25.
        /// A zero total gives both 0.
        /// </summary>
        public void SetWeight(decimal back, decimal lay)
        {
            var total = back + lay;
            LayHeader = total > 0 ? lay / total : 0;
            BackHeader = total > 0 ? back / total : 0;
        }

        /// <summary>Brush for the win/lose profit figure: green when positive, red when not.</summary>
        public IBrush WinBrush => ThemeBrush.Get(ProfitIfWin >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");
        /// <summary>
        /// Zero counts as positive and is shown green.
        /// </summary>
        public IBrush LoseBrush => ThemeBrush.Get(ProfitIfLose >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");

        public IBrush ExpectedWinBrush => ThemeBrush.Get(ExpectedIfWin >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");
        public IBrush ExpectedLoseBrush => ThemeBrush.Get(ExpectedIfLose >= 0 ? "Ladder.GreenPos" : "Ladder.GreenNeg");

        /// <summary>Raised when the column's drafts are added, removed or rebuilt.</summary>
        public event Action? DraftsChanged;

        /// <summary>Update the expected-profit footer from the outcome prices.</summary>
        public void SetExpected(bool has, StockPnl expected)
        {
            // The values are stored even when has is false; HasExpected alone decides whether they
            // show.
            ExpectedIfWin = expected.IfWin;
            ExpectedIfLose = expected.IfLose;
            HasExpected = has;
        }

        /// <summary>
        /// HasPosition also gates GreenAt.
        /// </summary>
        public void SetPosition(bool has, decimal ifWin, decimal ifLose)
        {
            HasPosition = has;
            ProfitIfWin = ifWin;
            ProfitIfLose = ifLose;
        }

        /// <summary>
        /// Linear scan for the row closest to target; null when there are no rows. Only a strictly
        /// smaller difference replaces the best, so on a tie the row earlier in Rows wins.
        /// </summary>
        public LadderPriceRow? NearestRow(decimal target)
        {
            LadderPriceRow? best = null;
            var bestDiff = decimal.MaxValue;
            foreach (var row in Rows)
            {
                var diff = Math.Abs(row.Price - target);
                if (diff < bestDiff) { bestDiff = diff; best = row; }
            }
            return best;
        }

        /// <summary>Attach to a runner: show its own orders and staged drafts.</summary>
        public void Attach(StockRunner runner)
        {
            // Subscribes first, then replays what the runner already holds: drafts, then orders,
            // then their trades.
            _runner = runner;
            runner.OrderChanged += OnRunnerOrder;
            runner.TradeAdded += OnRunnerTrade;
            runner.DraftChanged += OnRunnerDraft;

            foreach (var draft in runner.Drafts) ShowDraft(draft);
            var trades = new List<StockTrade>();
            foreach (var order in runner.Orders)
            {
                ShowOrder(order);
                trades.AddRange(order.Trades);
            }
            // Trades from all orders are replayed oldest first; AddTrade places each one by time,
            // and ShowTrade skips any TradeId already shown.
            foreach (var trade in trades.OrderBy(t => t.MatchedAt)) ShowTrade(trade);
        }

        /// <summary>The orders shown on this runner, to cancel together.</summary>
        public IReadOnlyCollection<OwnOrderViewModel> Cards => _cards.Values;

        /// <summary>
        /// Unsubscribes only the runner events; the cards, drafts and trades already shown stay in
        /// their collections.
        /// </summary>
        public void Detach()
        {
            var runner = _runner;
            if (runner == null) return;
            runner.OrderChanged -= OnRunnerOrder;
            runner.TradeAdded -= OnRunnerTrade;
            runner.DraftChanged -= OnRunnerDraft;
            _runner = null;
        }

        void OnRunnerDraft(StockOrder draft)
        {
            // Runs inline when already on the UI thread. If the market raises the event during
            // DraftUpdate, ShowDraft then reads the _staging entry before Stage removes it.
            if (Dispatcher.UIThread.CheckAccess()) ShowDraft(draft);
            else Dispatcher.UIThread.Post(() => ShowDraft(draft));
        }

        void ShowDraft(StockOrder draft)
        {
            // Any status other than New means the draft is gone, so its card is removed.
            if (draft.Status != StockOrderStatus.New)
            {
                HideDraft(draft);
                return;
            }
            var id = draft.CustomOrderId;
            // Drafts without a custom id are not shown.
            if (id == null) return;
            if (_draftCards.TryGetValue(id, out var existing))
            {
                // A known draft is updated in place, not added again.
                existing.Apply(draft);
                DraftsChanged?.Invoke();
                return;
            }
            // Liability and hedge come from _staging only for a draft this column has just staged;
            // any other draft gets 0 and false.
            var stake = 0m;
            var hedge = false;
            if (_staging.TryGetValue(id, out var staged))
            {
                stake = staged.Liability;
                hedge = staged.Hedge;
            }
            // The staged liability is passed as the model's stake argument, together with the
            // order ladder, the runner and the hedge flag.
            var model = new OrderModel(draft, _owner?.OrderLadder, stake, _runner, hedge);
            model.RemoveRequested += OnDraftRemoved;
            model.SendRequested += OnDraftSend;
            _draftCards[id] = model;
            // Newest draft first.
            Drafts.Insert(0, model);
            DraftsChanged?.Invoke();
        }

        void HideDraft(StockOrder draft)
        {
            var id = draft.CustomOrderId;
            // Unknown or id-less drafts are ignored; the model's handlers are unhooked before it
            // is removed.
            if (id == null || !_draftCards.Remove(id, out var model)) return;
            model.RemoveRequested -= OnDraftRemoved;
            model.SendRequested -= OnDraftSend;
            Drafts.Remove(model);
            if (_greenDraftId == id) _greenDraftId = null;
            DraftsChanged?.Invoke();
        }

        /// <summary>
        /// Order and trade updates are always posted to the UI thread, even when raised there.
        /// </summary>
        void OnRunnerOrder(StockOrder order) =>
            Dispatcher.UIThread.Post(() => ShowOrder(order));

        void OnRunnerTrade(StockTrade trade) =>
            Dispatcher.UIThread.Post(() => ShowTrade(trade));

        /// <summary>Update this column's card for the order, and whether it should be listed.</summary>
        void ShowOrder(StockOrder order)
        {
            // One card per OrderId, created on first sight and kept even when unlisted, so later
            // updates reuse the same instance.
            if (!_cards.TryGetValue(order.OrderId, out var card))
            {
                card = new OwnOrderViewModel(order.OrderId, RunnerId, Title, order.Side);
                _cards[order.OrderId] = card;
            }
            var status = order.Status;
            card.Price = order.Price;
            card.Size = order.Size;                       // the order's size
            // A live order still has size minus matched to fill: size 10 with 4 matched leaves 6.
            card.SizeRemaining = status.IsLive()
                ? order.Size - order.Matched              // still to match
                : 0m;                                     // nothing left to match
            card.Status = status;

            // Only Open, Replaced and PartiallyCancelled orders are listed; any other status takes
            // the card out of Orders.
            var listed = status == StockOrderStatus.Open
                                   || status == StockOrderStatus.Replaced
                                   || status == StockOrderStatus.PartiallyCancelled;
            SyncOrder(card, listed);
        }

        /// <summary>One trade's appearance on this ladder.</summary>
        void ShowTrade(StockTrade trade)
        {
            // Needs both a runner and an owner to build the trade view; a TradeId already present
            // is skipped.
            if (_runner is not { } runner || _owner is not { } owner) return;
            foreach (var existing in Trades)
                if (existing.TradeId == trade.TradeId) return;
            AddTrade(owner.TradeView(runner, trade));
        }

        /// <summary>Include this column's card in the ladder, or take it out.</summary>
        public void SyncOrder(OwnOrderViewModel order, bool listed)
        {
            // Cards for other runners are ignored; new listings go to the top.
            if (order.RunnerId != RunnerId) return;
            var present = Orders.Contains(order);
            if (listed && !present) Orders.Insert(0, order);
            else if (!listed && present) Orders.Remove(order);
        }

        /// <summary>Keep the newest first.</summary>
        public void AddTrade(TradeViewModel trade)
        {
            // Insertion keeps Trades newest first; a missing MatchedAt counts as the earliest time
            // and sorts last.
            if (trade.RunnerId != RunnerId) return;
            var matchedAt = trade.MatchedAt ?? DateTimeOffset.MinValue;
            var index = 0;
            // Skips past trades at the same time or later, so a new trade goes after equal times:
            // existing 10:05 and 10:00 with a new 10:02 puts it at index 1.
            while (index < Trades.Count && (Trades[index].MatchedAt ?? DateTimeOffset.MinValue) >= matchedAt)
                index++;
            Trades.Insert(index, trade);
        }

        /// <summary>Ladder menu: stage a BACK draft at <paramref name="row"/>.</summary>
        [RelayCommand]
        void BackAt(LadderPriceRow row) => AddDraft(StockSide.Back, row);

        /// <summary>Ladder menu: stage a LAY draft at <paramref name="row"/>.</summary>
        [RelayCommand]
        void LayAt(LadderPriceRow row) => AddDraft(StockSide.Lay, row);

        /// <summary>Cancel one of this row's own bets.</summary>
        [RelayCommand]
        void CancelBetRow(LadderPriceRow row)
        {
            // Prefers the back order when the row has one, otherwise the lay order id; with
            // neither, nothing is cancelled.
            var id = row?.HasOwnBack == true ? row.OwnBackOrderId : row?.OwnLayOrderId;
            if (id != null) _owner?.CancelById(id);
        }

        /// <summary>Remove the row's staged draft.</summary>
        [RelayCommand]
        void RemoveDraftRow(LadderPriceRow row)
        {
            // Acts only on rows that carry a draft id.
            if (row?.DraftId is { } draftId)
                _runner?.Market.RemoveDraft(draftId);
        }

        /// <summary>Move a staged draft to the picked row, keeping its size.</summary>
        public void MoveDraft(LadderPriceRow from, LadderPriceRow to)
        {
            // Only the model's price changes; a row without a known draft is ignored.
            if (from.DraftId is not { } id || !_draftCards.TryGetValue(id, out var model)) return;
            model.Price = to.Price;
        }

        /// <summary>Cancel a placed bet and replace it at the picked row.</summary>
        public void MoveBet(LadderPriceRow from, LadderPriceRow to)
        {
            // Prefers the back order id, like CancelBetRow; the move task is not awaited.
            var id = from.HasOwnBack ? from.OwnBackOrderId : from.OwnLayOrderId;
            if (id != null) _owner?.MoveOrderAsync(RunnerId, id, to.Price);
        }

        /// <summary>The cancel [x] under an own order's price.</summary>
        [RelayCommand]
        void CancelOrder(OwnOrderViewModel order)
        {
            if (order != null) _owner?.CancelById(order.OrderId);
        }

        /// <summary>Stake preset button: use its value as the stake.</summary>
        [RelayCommand]
        void PickStake(StakePreset preset)
        {
            if (preset != null) Stake = preset.Value;
        }

        /// <summary>Stage an order on this column's runner at this row's price.</summary>
        void AddDraft(StockSide side, LadderPriceRow row)
        {
            if (row == null) return;
            // Uses the column's stake when positive, otherwise the owner's default stake, and
            // without an owner this column's default.
            var amount = Stake > 0 ? Stake : _owner?.DefaultStake ?? _defaultStake;
            // In liability mode a lay amount is turned into a size, and the amount itself is
            // passed as the liability.
            Place(side, row.Price, SizeFor(side, row.Price, amount), Liability(side, amount));
        }

        /// <summary>
        /// The hedge for this row's green: a draft unless one is open on it.
        /// </summary>
        [RelayCommand]
        void GreenAt(LadderPriceRow row)
        {
            // Needs a position and a price above 1.
            if (row == null || !HasPosition || row.Price <= 1m) return;
            var runner = _owner?.RunnerOf(RunnerId);
            if (runner == null) return;
            // The runner works out which side and stake would green the position at this price.
            var (side, stake) = runner.GreenStake(row.Price);
            var owner = _owner;
            if (owner != null)
                owner.Trace($"ACT GreenAt outcome={RunnerId} price={row.Price} side={side} " +
                            $"stake={stake} ifWin={ProfitIfWin} ifLose={ProfitIfLose} " +
                            $"draft={(_greenDraftId != null ? "yes" : "no")}");
            // A stake of zero or less stages nothing, though the trace above is still written.
            if (stake <= 0) return;
            // An existing green draft is rewritten in place with the new side, price and stake
            // instead of staging another.
            if (_greenDraftId is { } id && _draftCards.TryGetValue(id, out var existing))
            {
                existing.Side = side;
                existing.Price = row.Price;
                existing.Size = stake;
                _owner?.RevealOrders();
                return;
            }
            if (_owner is not { } hedge) return;
            // One-click sends the hedge at once; otherwise the staged draft's id is remembered as
            // the green draft.
            if (hedge.OneClick) _ = SendGreenAsync(hedge, side, row.Price, stake);
            else _greenDraftId = Stage(side, row.Price, stake, hedge: true);
        }

        /// <summary>One-click green: the bet crosses at once, and stays a hedge.</summary>
        async Task SendGreenAsync(MarketWindowViewModel owner, StockSide side, decimal price, decimal stake)
        {
            // If the hedge is not placed, it falls back to a staged hedge draft at the same side,
            // price and stake.
            if (!await owner.HedgeAsync(RunnerId, Title, side, price, stake))
                _greenDraftId = Stage(side, price, stake, hedge: true);
        }

        /// <summary>One-click goes out now; otherwise add the draft to this column's runner.</summary>
        void Place(StockSide side, decimal price, decimal stake, decimal liability)
        {
            // One-click sends without awaiting; otherwise the draft carries the liability for its
            // card.
            if (_owner is { OneClick: true } owner)
                _ = SendNow(owner, side, price, stake);
            else
                Stage(side, price, stake, liability);
        }

        async Task SendNow(MarketWindowViewModel owner, StockSide side, decimal price, decimal stake)
        {
            var outcome = await owner.SendOneClickAsync(RunnerId, Title, side, price, stake, owner.KeepInPlay);
            // A rejected send is staged as a draft with no liability, so the bet stays on the
            // ladder.
            if (outcome == SendOutcome.Rejected)
                Stage(side, price, stake, 0m);
        }

        /// <summary>The amount in the stake mode shown, as the size to match.</summary>
        decimal SizeFor(StockSide side, decimal price, decimal amount)
        {
            // Converts only when Liability is positive, meaning a lay in liability mode with a
            // positive amount: liability 10 at price 3.0 gives size 5. At a price of 1 or less, or
            // with no runner from the owner, the amount is used as is.
            if (Liability(side, amount) <= 0 || price <= 1m
                || _owner?.RunnerOf(RunnerId) == null) return amount;
            return amount / (price - 1m);
        }

        /// <summary>
        /// The amount counts as liability only for a lay in liability mode; every other case gives
        /// 0.
        /// </summary>
        decimal Liability(StockSide side, decimal amount) =>
            StakeIsLiability && side == StockSide.Lay ? amount : 0m;

        /// <summary>Stage the order for this runner; returns its draft id.</summary>
        string? Stage(StockSide side, decimal price, decimal stake, decimal liability = 0m, bool hedge = false)
        {
            // Returns null without a runner or owner; otherwise stages a New update with an empty
            // OrderId, the owner's new custom id and a Unix-millisecond time, then reveals the
            // orders.
            if (_runner is not { } runner || _owner is not { } owner) return null;
            var id = owner.NewCustomOrderId();
            // _staging is read once, on the first update, which carries this id.
            _staging[id] = (liability, hedge);
            try
            {
                runner.Market.DraftUpdate(new StockOrderUpdate
                {
                    OrderId = "",
                    CustomOrderId = id,
                    MarketId = runner.Market.Id,
                    RunnerId = RunnerId,
                    Side = side,
                    Status = StockOrderStatus.New,
                    Price = price,
                    Size = stake,
                    PlacedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                });
            }
            finally { _staging.Remove(id); }
            owner.RevealOrders();
            return id;
        }

        /// <summary>
        /// Draft models by custom order id; filled by ShowDraft, emptied by HideDraft.
        /// </summary>
        readonly Dictionary<string, OrderModel> _draftCards = new();
        /// <summary>
        /// Short-lived liability and hedge flags, keyed by the id being staged.
        /// </summary>
        readonly Dictionary<string, (decimal Liability, bool Hedge)> _staging = new();

        /// <summary>
        /// A remove request goes to the market; the card itself is taken away in HideDraft.
        /// </summary>
        void OnDraftRemoved(object? sender, EventArgs eventArgs)
        {
            if (sender is OrderModel model)
                _runner?.Market.RemoveDraft(model.CustomOrderId!);
        }

        /// <summary>
        /// IsBusy blocks a second send of the same draft. The green draft goes through HedgeAsync
        /// and is removed only when that succeeds; any other draft is removed unless the send was
        /// Rejected. finally clears IsBusy on every path, including the early return.
        /// </summary>
        async void OnDraftSend(object? sender, EventArgs eventArgs)
        {
            if (sender is not OrderModel draft || _owner is not { } owner || _runner is not { } runner || draft.IsBusy) return;
            draft.IsBusy = true;
            try
            {
                var id = draft.CustomOrderId!;
                if (id == _greenDraftId)
                {
                    if (await owner.HedgeAsync(RunnerId, Title, draft.Side, draft.Price, draft.Size, id))
                        runner.Market.RemoveDraft(id);
                    return;
                }
                var outcome = await owner.SendOrderAsync(RunnerId, Title, draft.Side, draft.Price, draft.Size, owner.KeepInPlay, id);
                if (outcome != SendOutcome.Rejected)
                    runner.Market.RemoveDraft(id);
            }
            finally { draft.IsBusy = false; }
        }
    }
}
