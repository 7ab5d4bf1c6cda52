using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.Stock.Markets;
using System;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews;

/// <summary>
/// One favourite, as the list shows it.
/// </summary>
/// <remarks>
/// The bot only has the market's id. The title, subtitle, time and icon all arrive afterwards, as
/// the market is looked up, and so are all observable properties.
/// </remarks>
public partial class FavouriteItemViewModel : ObservableObject
{
    /// <summary>
    /// The row's title, the event name once known and the market's id until then.
    /// </summary>
    [ObservableProperty] private string _title = string.Empty;

    /// <summary>
    /// The exchange's long name for the event, when a lookup provides one.
    /// </summary>
    [ObservableProperty] private string _subtitle;

    /// <summary>
    /// The state of the market as the exchange last reported it, or <c>null</c> before a lookup.
    /// </summary>
    [ObservableProperty] private StockMarketState? _state;

    /// <summary>
    /// The name of the market within its event, or <c>null</c> when it is not known.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowMarket))]
    private string _marketName;

    /// <summary>
    /// When the market starts, or <c>null</c> when it has no start time.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DateText))]
    [NotifyPropertyChangedFor(nameof(TimeText))]
    [NotifyPropertyChangedFor(nameof(HasTime))]
    private DateTimeOffset? _at;

    /// <summary>
    /// The logo of the market's event, or <c>null</c> until one has been fetched.
    /// </summary>
    [ObservableProperty] private Bitmap _icon;

    /// <summary>
    /// Whether the market could not be found, which is worth saying rather than hiding the row.
    /// </summary>
    [ObservableProperty] private bool _isMissing;

    /// <summary>
    /// The provider's identifier for the market, which is all a favourite stores.
    /// </summary>
    public required string MarketId { get; init; }

    /// <summary>
    /// The start date in the local time, for a market that has one.
    /// </summary>
    public string DateText
    {
        get
        {
            // A null start gives an empty string. The time is made local before formatting, so a
            // start at 23:30 UTC on 1 Mar reads "2 Mar" at UTC+2.
            return At?.ToLocalTime().ToString("d MMM") ?? string.Empty;
        }
    }

    /// <summary>
    /// The start time in the local time, for a market that has one.
    /// </summary>
    public string TimeText
    {
        get
        {
            // The 24-hour clock is in local time, so 14:05 UTC shows as "15:05" at UTC+1.
            return At?.ToLocalTime().ToString("HH:mm") ?? string.Empty;
        }
    }

    /// <summary>
    /// Whether the start time has a clock portion.
    /// </summary>
    /// <remarks>
    /// A start at local midnight is taken to carry only a date, so only the day is shown then.
    /// </remarks>
    public bool HasTime
    {
        get
        {
            // The midnight test is made after converting to local time, so a start at 00:00 UTC
            // has a time at UTC+1 (01:00) but not in UTC itself.
            return At is { } at && at.ToLocalTime().TimeOfDay != TimeSpan.Zero;
        }
    }

    /// <summary>
    /// Whether the market name is worth showing, which it is not when it repeats the row's title.
    /// </summary>
    public bool ShowMarket
    {
        get
        {
            // The comparison is case-sensitive, so "Match Odds" under the title "match odds" is
            // still shown. A null or empty name is never shown.
            return MarketName is { Length: > 0 } mn && !string.Equals(mn, Title, StringComparison.Ordinal);
        }
    }

    /// <summary>
    /// The fetched market, kept so opening does not have to look it up again.
    /// </summary>
    public StockMarket Market
    {
        // This is null until a lookup succeeds, and then opening falls back to the id.
        get; set;
    }
}
