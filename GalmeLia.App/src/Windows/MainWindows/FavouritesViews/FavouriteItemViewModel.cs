/*
 * Holds one favourite row's display state as toolkit-generated observable properties, and derives
 * date, time and market-visibility values from them. Changes to MarketName or At also raise
 * notifications for the computed properties that read them, so bound views refresh.
 */
#region Usings

using System;
using System.Globalization;

using Avalonia.Media.Imaging;

using CommunityToolkit.Mvvm.ComponentModel;

using GalmeLia.Stock.Markets;

#endregion

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews
{
    /// <summary>
    ///     The row view-model. The Title is what the user recognises, the
    ///     MarketName is the secondary line, shown only when it differs from the Title.
    /// </summary>
    public partial class FavouriteItemViewModel : ObservableObject
    {
        #region Properties

        /// <summary>
        ///     Stable key of the favourite.
        /// </summary>
        public required string MarketId { get; init; }

        [ObservableProperty]
        private string _title = string.Empty;

        [ObservableProperty]
        private string? _subtitle;

        [ObservableProperty]
        private StockMarketState? _state;

        [ObservableProperty]
        private string? _marketName;

        [ObservableProperty]
        private DateTimeOffset? _at;

        [ObservableProperty]
        private Bitmap? _icon;

        [ObservableProperty]
        private bool _isMissing;

        /// <summary>
        /// Converts to local time first and yields empty text when At is null.
        /// </summary>
        public string DateText => At?.ToLocalTime().ToString("d MMM", CultureInfo.CurrentCulture) ?? string.Empty;

        public string TimeText => At?.ToLocalTime().ToString("HH:mm", CultureInfo.CurrentCulture) ?? string.Empty;

        /// <summary>
        /// False for null or exactly local midnight, so a 00:00 local value is treated as
        /// date-only.
        /// </summary>
        public bool HasTime => At is { } t && t.ToLocalTime().TimeOfDay != TimeSpan.Zero;

        /// <summary>
        /// Ordinal comparison is case-sensitive, so "Nasdaq" against "NASDAQ" still shows the
        /// market.
        /// </summary>
        public bool ShowMarket => !string.IsNullOrEmpty(MarketName) && !String.Equals(MarketName, Title, StringComparison.Ordinal);

        public FavouriteItemViewModel() { }

        public StockMarket? Market { get; set; }

        #endregion

        partial void OnMarketNameChanged(string? value)
        {
            OnPropertyChanged(nameof(ShowMarket));
        }

        /// <summary>
        /// Computed properties have no backing field, so they are raised here by hand.
        /// </summary>
        partial void OnAtChanged(DateTimeOffset? value)
        {
            OnPropertyChanged(nameof(DateText));
            OnPropertyChanged(nameof(TimeText));
            OnPropertyChanged(nameof(HasTime));
        }
    }
}
