using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.Stock.Orders;
using System.Diagnostics.CodeAnalysis;
namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels
{
    /// <summary>
    /// A ui-state draft order value. This is never persisted and only holds UI-side placement
    /// state (`IsBusy`).
    /// </summary>
    public partial class DraftOrderViewModel : ObservableObject
    {
        [ObservableProperty]
        private StockSide _side;

        [ObservableProperty]
        private decimal _price;

        [ObservableProperty]
        private decimal _stake;

        [ObservableProperty]
        private bool _isBusy;
        [ObservableProperty]
        private bool _keepInPlay;
        /// <summary>
        /// Each draft gets its own id when it is constructed. The id never changes and is never
        /// null.
        /// </summary>
        public string? GroupId { get; } = Guid.NewGuid().ToString();

        public DraftOrderViewModel(string runnerId, string outcomeTitle,
            StockSide side, decimal price, decimal stake)
        {
            RunnerId = runnerId;
            OutcomeTitle = outcomeTitle;
            // Assigning the fields directly skips the generated setters. No change notifications
            // or On...Changed hooks fire during construction.
            _side = side;
            _price = price;
            _stake = stake;
        }

        /// <summary>
        /// The runner id, owned by the ladder view model and never changed after creation.
        /// </summary>
        public string RunnerId { get; }

        public string OutcomeTitle { get; }

        /// <summary>
        /// Binding-friendly back/lay toggle.
        /// </summary>
        public bool IsBack
        {
            get => Side == StockSide.Back;
            set
            {
                // A false write is ignored. The side changes only when the other toggle is set
                // true.
                if (value)
                {
                    Side = StockSide.Back;
                }
            }
        }

        /// <summary>
        /// Binding-friendly back/lay toggle.
        /// </summary>
        public bool IsLay
        {
            get => Side == StockSide.Lay;
            set
            {
                if (value)
                {
                    Side = StockSide.Lay;
                }
            }
        }

        /// <summary>
        /// The gross profit on a winning bet at the draft's current price.
        /// </summary>
        public decimal Profit => Stake * (Price - 1m);

        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Review fires generated observable-property partial-method declarations.")]
        partial void OnSideChanged(StockSide value)
        {
            _ = value;
            // IsBack and IsLay are derived from Side and have no notifications of their own. Both
            // are raised so both toggles refresh.
            OnPropertyChanged(nameof(IsBack));
            OnPropertyChanged(nameof(IsLay));
        }

        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Review fires generated observable-property partial-method declarations.")]
        partial void OnPriceChanged(decimal value)
        {
            _ = value;
            // Profit is computed and has no notification of its own. For example, a stake of 10 at
            // price 3.5 shows 10 × 2.5 = 25.
            OnPropertyChanged(nameof(Profit));
        }

        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Review fires generated observable-property partial-method declarations.")]
        partial void OnStakeChanged(decimal value)
        {
            _ = value;
            OnPropertyChanged(nameof(Profit));
        }
    }
}
