/*
 * A view model for one matched trade row that turns fixed, init-only trade facts into display
 * strings (price, dollar fee, fee as a percent of size, local match time, compact age) and
 * visibility flags. AgeText reads the current clock on every get, so the bound UI only refreshes
 * it when TickAge raises its change notification. IsOpen is the only property with a generated
 * change notification.
 */
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Themes;
using GalmeLia.Stock.Orders;
using System.Globalization;

namespace GalmeLia.App.Views.TradeViews;

public sealed partial class TradeViewModel : ObservableObject
{
    public required string TradeId { get; init; }
    public string? OrderId { get; init; }
    public required string RunnerId { get; init; }
    public required string OutcomeTitle { get; init; }
    public StockSide Side { get; init; }
    public decimal Price { get; init; }
    public decimal Size { get; init; }
    public decimal Fee { get; init; }
    public bool FeeKnown { get; init; } = true;
    public bool? IsMaker { get; init; }
    public DateTimeOffset? MatchedAt { get; init; }

    /// <summary>
    /// Sample row matched nine seconds before it is read, for designer previews.
    /// </summary>
    public static TradeViewModel Design => new()
    {
        TradeId = "design",
        RunnerId = "design",
        OutcomeTitle = "Katie Volynets",
        Side = StockSide.Back,
        Price = 4.2m,
        Size = 12.5m,
        Fee = 0.31m,
        MatchedAt = DateTimeOffset.Now.AddSeconds(-9),
        IsOpen = true
    };

    public string TimeText =>
        MatchedAt?.ToLocalTime().ToString("HH:mm:ss") ?? "—";

    public bool IsBack =>
        Side == StockSide.Back;

    public bool ShowsFee { get; set; } = true;
    public bool ShowsFeePercent { get; set; } = true;

    /// <summary>
    /// An unknown maker/taker role gets a transparent brush, so no role colour is drawn.
    /// </summary>
    public IBrush RoleBrush =>
        IsMaker is null
            ? Brushes.Transparent
            : IsMaker == true
                ? ThemeBrush.Get("Trade.Maker")
                : ThemeBrush.Get("Trade.Taker");

    public string PriceText => Text(Price);

    public string FeeText => Money(Fee);
    /// <summary>
    /// Fee as a percent of Size: Fee 0.31 on Size 12.5 gives "2.48%". A zero or negative Size shows
    /// a dash and is never divided by.
    /// </summary>
    public string FeePctText => Size > 0m ? (Fee / Size * 100m).ToString("0.00", CultureInfo.InvariantCulture) + "%" : "—";
    /// <summary>
    /// A zero fee hides the dollar amount, though the percent line can still show "0.00%".
    /// </summary>
    public bool FeeVisible => ShowsFee && FeeKnown && Fee != 0m;
    public bool FeePercentVisible => ShowsFeePercent && FeeKnown;

    private static string Text(decimal value)
        => value.ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>
    /// The sign is dropped, so a fee of -0.31 shows as "$0.31".
    /// </summary>
    private static string Money(decimal value)
        => "$" + Math.Abs(value).ToString("0.00", CultureInfo.InvariantCulture);

    public string AgeText
    {
        get
        {
            if (MatchedAt is not { } matchedAt)
                return "";

            var age = DateTimeOffset.Now - matchedAt;

            // A match time later than now is clamped to zero and reads "0s".
            if (age < TimeSpan.Zero)
                age = TimeSpan.Zero;

            // Each unit truncates toward zero: 90 seconds reads "1m" and 25 hours reads "1d".
            if (age.TotalMinutes < 1)
                return $"{(int)age.TotalSeconds}s";

            if (age.TotalHours < 1)
                return $"{(int)age.TotalMinutes}m";

            if (age.TotalDays < 1)
                return $"{(int)age.TotalHours}h";

            return $"{(int)age.TotalDays}d";
        }
    }
    
    public void TickAge()
    {
        OnPropertyChanged(nameof(AgeText));
    }

    [ObservableProperty]
    private bool _isOpen;
}
