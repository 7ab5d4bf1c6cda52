using System.Globalization;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Converters;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Views.TradeViews;

/// <summary>
/// One filled trade on the instrument's trade tape.
/// <see cref="IsOpen"/> raises change notifications, so whether the trade is open or settled can
/// change while the rest of the trade stays the same.
/// </summary>
public sealed partial class TradeViewModel : ObservableObject
{
    [ObservableProperty]
    private bool _isOpen;

    public required string TradeId { get; init; }

    public required string RunnerId { get; init; }

    public required string OutcomeTitle { get; init; }

    public StockSide Side { get; init; }

    public decimal Price { get; init; }

    public decimal Size { get; init; }

    public decimal Fee { get; init; }

    /// <summary>
    /// False when the fee for this trade could not be determined. The box then shows "?" rather
    /// than a confident "—" for a fee that may still be nonzero; distinct from a known fee of
    /// exactly zero, which shows "—". Defaults true.
    /// </summary>
    public bool FeeKnown { get; init; } = true;

    public bool IsMaker { get; init; }

    /// <summary>
    /// The value-box toggles: which of the value boxes are shown. Each defaults true (visible);
    /// a caller that wants one hidden passes false. FeeVisible, FeePercentVisible, CashVisible
    /// and NetPriceVisible additionally fold in HasFee, so a zero-fee trade hides those boxes.
    /// </summary>
    public bool ShowsStake { get; set; } = true;

    public bool ShowsFee { get; set; } = true;

    public bool ShowsFeePercent { get; set; } = true;

    public bool ShowsCash { get; set; } = true;

    public bool ShowsNetPrice { get; set; } = true;

    /// <summary>The time the trade was matched; null when no timestamp is known.</summary>
    public DateTimeOffset? MatchedAt { get; init; }

    /// <summary>Design-time sample, a BACK, for the editor preview.</summary>
    public static TradeViewModel Design => new()
    {
        TradeId = "design", RunnerId = "design", OutcomeTitle = "Katie Volynets",
        Side = StockSide.Back, Price = 0.42m, Size = 12.5m, Fee = 0.31m,
        MatchedAt = DateTimeOffset.Now.AddSeconds(-9), IsOpen = true
    };

    /// <summary>
    /// A missing time shows "—" here, while AgeText stays empty.
    /// </summary>
    public string TimeText => MatchedAt?.ToLocalTime().ToString("HH:mm:ss") ?? "—";

    public bool IsBack => Side == StockSide.Back;

    public IBrush RoleBrush => ThemeBrush.Get(IsMaker ? "Trade.Maker" : "Trade.Taker");

    // Net Cash (full stake plus fee on a BACK, stake minus fee on a LAY) and the shares that
    // Net Price divides by it.
    public decimal Cash => IsBack ? Size + Fee : Size - Fee;
    /// <summary>
    /// Rounded to cents before Net Price uses it: 12.5 × 0.42 = 5.25. A price of zero or below
    /// gives 0, which turns Net Price into "—".
    /// </summary>
    public decimal Shares => Price > 0 ? Math.Round(Size * Price, 2) : 0m;

    public string PriceText => Text(Price);
    public string StakeText => Money(Size);

    // "?" rather than "—" when the fee was never determined (FeeKnown false); a known zero fee
    // shows "—".
    public string FeeText => !FeeKnown ? "?" : Fee > 0 ? Money(Fee) : "—";
    /// <summary>
    /// Fee as a share of stake; with the design sample, 0.31 / 12.5 × 100 = 2.48%. The Size check
    /// keeps a zero stake from dividing by zero.
    /// </summary>
    public string FeePctText => !FeeKnown ? "?" : Fee > 0 && Size > 0 ? (Fee / Size * 100m).ToString("0.00", CultureInfo.InvariantCulture) + "%" : "—";
    public string CashText => Money(Cash);
    /// <summary>
    /// Shares per dollar of net cash. Design sample: 5.25 shares / 12.81 cash = 0.4098, shown as
    /// "0.41". If either value is zero or below, it shows "—" instead of dividing.
    /// </summary>
    public string NetPriceText => Cash > 0 && Shares > 0 ? Text(Shares / Cash) : "—";

    /// <summary>
    /// Whether there is a fee to show. A known zero fee has nothing to say in the fee-derived
    /// boxes, so it suppresses them. An unknown fee (FeeKnown false) still counts as having a fee
    /// to show: <see cref="FeeText"/>'s "?" is exactly the information the Fee box carries.
    /// </summary>
    public bool HasFee => Fee > 0 || !FeeKnown;

    public bool FeeVisible => ShowsFee && HasFee;
    public bool FeePercentVisible => ShowsFeePercent && HasFee;
    public bool CashVisible => ShowsCash && HasFee;
    public bool NetPriceVisible => ShowsNetPrice && HasFee;

    private static string Text(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    /// <summary>
    /// The sign is dropped, so a negative Cash (a LAY whose fee exceeds its stake) prints the same
    /// as its positive amount.
    /// </summary>
    private static string Money(decimal value) => "$" + Math.Abs(value).ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>How long ago this trade was matched ("9s", then "12m", "3h", "2d");
    /// empty for a trade with no timestamp.</summary>
    public string AgeText
    {
        get
        {
            if (MatchedAt is not { } matched)
                return string.Empty;

            // Computed from the clock on every read, so the text only refreshes when TickAge
            // raises a notification.
            var span = DateTimeOffset.Now - matched;
            // A MatchedAt later than now would give a negative span; clamping makes the text read
            // "0s".
            if (span < TimeSpan.Zero)
                span = TimeSpan.Zero;

            // Each unit is truncated, not rounded: 59.9 seconds reads "59s" and 119 minutes reads
            // "1h".
            if (span.TotalMinutes < 1)
                return $"{(int)span.TotalSeconds}s";
            if (span.TotalHours < 1)
                return $"{(int)span.TotalMinutes}m";
            if (span.TotalDays < 1)
                return $"{(int)span.TotalHours}h";
            return $"{(int)span.TotalDays}d";
        }
    }

    /// <summary>Raises a change notification for <see cref="AgeText"/> so it is re-evaluated.</summary>
    public void TickAge() => OnPropertyChanged(nameof(AgeText));
}
