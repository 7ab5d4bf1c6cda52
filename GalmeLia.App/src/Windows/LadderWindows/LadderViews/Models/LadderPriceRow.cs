using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Themes;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Models
{
    /// <summary>One buy/sell pair on the ladder, keyed by price.</summary>
    public partial class LadderPriceRow : ObservableObject
    {
        /// <summary>The selection this price belongs to; every order built
        /// from this row carries it so a multi-market card bets the right
        /// market, not just the right numbers.</summary>
        public string RunnerId { get; }
        public decimal Price { get; }
        /// <summary>Formatted price, supplied by the builder.</summary>
        public string Label { get; }

        /// <summary>
        /// The runner id, price and label stay fixed for the life of the row. Only the observable
        /// fields below change afterwards.
        /// </summary>
        public LadderPriceRow(string runnerId, decimal price, string label)
        {
            RunnerId = runnerId;
            Price = price;
            Label = label;
        }

        [ObservableProperty]
        private decimal _backSize;

        [ObservableProperty]
        private decimal _laySize;

        /// <summary>
        /// HasBack and HasLay are computed from the sizes, so each size change re-raises its flag
        /// for the binding.
        /// </summary>
        partial void OnBackSizeChanged(decimal value) => OnPropertyChanged(nameof(HasBack));
        partial void OnLaySizeChanged(decimal value) => OnPropertyChanged(nameof(HasLay));

        public bool HasBack => BackSize > 0;
        public bool HasLay => LaySize > 0;

        /// <summary>Width fractions (0-1) of the magnitude bars; recomputed per snapshot.</summary>
        [ObservableProperty] private double _backBar;
        [ObservableProperty] private double _layBar;

        [ObservableProperty] private bool _isBackBest;
        [ObservableProperty] private bool _isLayBest;

        /// <summary>Stake of our own bet at this price on each side; HasOwnBack/HasOwnLay
        /// also require the matching order id.</summary>
        [ObservableProperty]
        private decimal _ownBack;

        [ObservableProperty]
        private decimal _ownLay;

        /// <summary>Order id of our own bet on each side, kept so a click can address
        /// that exact order; null when there is no bet on that side.</summary>
        [ObservableProperty]
        private string _ownBackOrderId;

        [ObservableProperty]
        private string _ownLayOrderId;

        /// <summary>
        /// The stake and the order id each feed the side flag, so both hooks re-raise it. A change
        /// to either one can switch HasOwnBack or HasOwnLay on or off.
        /// </summary>
        partial void OnOwnBackChanged(decimal value) => BetChanged(nameof(HasOwnBack));
        partial void OnOwnLayChanged(decimal value) => BetChanged(nameof(HasOwnLay));
        partial void OnOwnBackOrderIdChanged(string value) => BetChanged(nameof(HasOwnBack));
        partial void OnOwnLayOrderIdChanged(string value) => BetChanged(nameof(HasOwnLay));

        /// <summary>
        /// A side counts as an own bet only when both the stake is positive and the order id is
        /// set. A stake with no id, or an id with a zero stake, leaves that side empty.
        /// </summary>
        public bool HasOwnBack => OwnBack > 0 && OwnBackOrderId != null;
        public bool HasOwnLay => OwnLay > 0 && OwnLayOrderId != null;

        /// <summary>The single stake the bet column shows: the own back bet when
        /// present, otherwise the own lay bet.</summary>
        public decimal Bet => HasOwnBack ? OwnBack : OwnLay;
        /// <summary>
        /// When both sides hold a bet, the back one wins. OwnBack 2 and OwnLay 5, both with ids,
        /// give Bet 2 and BetIsBack true.
        /// </summary>
        public bool HasBet => HasOwnBack || HasOwnLay;
        /// <summary>True when our own bet at this price is a Back, false when it is a Lay.</summary>
        public bool BetIsBack => HasOwnBack;

        /// <summary>Raises the changed side flag and every property derived from the own bets.</summary>
        private void BetChanged(string sideFlag)
        {
            OnPropertyChanged(sideFlag);
            OnPropertyChanged(nameof(Bet));
            OnPropertyChanged(nameof(HasBet));
            OnPropertyChanged(nameof(BetIsBack));
            // HasDraft and ShowsLabel read HasBet. A bet landing on a cell that holds a draft must
            // re-raise them, or the draft and the label would stay on screen.
            OnPropertyChanged(nameof(HasDraft));
            OnPropertyChanged(nameof(ShowsLabel));
        }

        /// <summary>Our own staged (not yet placed) order at this price, per side.</summary>
        [ObservableProperty]
        private decimal _draftBack;
        [ObservableProperty]
        private decimal _draftLay;
        /// <summary>The staged order's stable id, so a drag/amend/cancel addresses the
        /// exact order without guessing among several orders sharing one price.</summary>
        [ObservableProperty]
        private string _draftId;

        partial void OnDraftBackChanged(decimal value) => DraftChanged();
        partial void OnDraftLayChanged(decimal value) => DraftChanged();
        partial void OnDraftIdChanged(string value) => DraftChanged();

        /// <summary>The single draft stake the cell shows: the back draft when present,
        /// otherwise the lay draft.</summary>
        public decimal Draft => DraftBack > 0 ? DraftBack : DraftLay;
        /// <summary>A draft is shown only while no own bet occupies the cell.</summary>
        public bool HasDraft => !HasBet && DraftId != null && (DraftBack > 0 || DraftLay > 0);
        /// <summary>
        /// This uses the same DraftBack &gt; 0 test as Draft, so the side shown always matches the
        /// stake shown. DraftBack 0 and DraftLay 3 give Draft 3 as a lay.
        /// </summary>
        public bool DraftIsBack => DraftBack > 0;

        /// <summary>The price label is hidden while an own bet or an own draft occupies the cell.</summary>
        public bool ShowsLabel => !HasBet && !HasDraft;

        /// <summary>Raises every property derived from the draft fields.</summary>
        private void DraftChanged()
        {
            // Drafts never change HasBet, so only the draft-derived properties are raised here.
            OnPropertyChanged(nameof(Draft));
            OnPropertyChanged(nameof(HasDraft));
            OnPropertyChanged(nameof(DraftIsBack));
            OnPropertyChanged(nameof(ShowsLabel));
        }

        /// <summary>Display state: the last traded price, the target of a drag, and a row being moved.</summary>
        [ObservableProperty] private bool _isLastTraded;
        [ObservableProperty] private bool _isDropTarget;
        [ObservableProperty] private bool _isMoving;

        /// <summary>Our own matched amount at this price, per side.</summary>
        [ObservableProperty]
        private decimal _backMatched;
        [ObservableProperty]
        private decimal _layMatched;

        partial void OnBackMatchedChanged(decimal value) { OnPropertyChanged(nameof(HasBackMatched)); OnPropertyChanged(nameof(HasTraded)); }
        partial void OnLayMatchedChanged(decimal value) { OnPropertyChanged(nameof(HasLayMatched)); OnPropertyChanged(nameof(HasTraded)); }

        public bool HasBackMatched => BackMatched > 0;
        public bool HasLayMatched => LayMatched > 0;

        /// <summary>Traded volume at this price and its bar width fraction (0-1).</summary>
        [ObservableProperty] private decimal _traded;
        [ObservableProperty] private double _tradedBar;

        /// <summary>True when no own matched amount is shown at this price.</summary>
        public bool HasTraded => !HasBackMatched && !HasLayMatched;

        /// <summary>Profit at this price; GreenBrush tints the cell by its sign.</summary>
        [ObservableProperty]
        private decimal? _green;

        partial void OnGreenChanged(decimal? value)
        {
            OnPropertyChanged("HasGreen");
            // GreenBrush is computed, so it has to be re-raised here. A null Green counts as zero
            // and takes the positive palette, while -0.01 takes the negative one.
            OnPropertyChanged(nameof(GreenBrush));
        }

        /// <summary>True while the row has a profit figure to show.</summary>
        public bool HasGreen => Green.HasValue;

        /// <summary>The positive palette for zero, positive or missing profit, the
        /// negative palette below zero.</summary>
        public IBrush GreenBrush => ThemeBrush.Get(Green.GetValueOrDefault() >= 0m ? "Ladder.GreenPos" : "Ladder.GreenNeg");
    }
}
