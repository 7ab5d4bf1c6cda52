using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// One node in the order history tree. It is either a <b>group head</b>,
/// which keeps its member trades in <see cref="Trades"/> and its child
/// rows in <see cref="Items"/>, or a <b>trade</b> leaf.
/// </summary>
public partial class HistoryNodeViewModel : ObservableObject
{
    /// <summary>
    /// The URL of the head's leading icon, shown beside <see cref="Title"/>.
    /// </summary>
    [ObservableProperty]
    private string? _iconUrl;

    /// <summary>
    /// The market label. <see cref="MarketText"/> falls back to
    /// <see cref="Title"/> while it is empty.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(MarketText))]
    private string _market = string.Empty;

    /// <summary>
    /// The average price. <see cref="AvgPriceText"/> shows a dash while it
    /// is not above zero.
    /// </summary>
    public decimal AvgPrice { get; set; }

    /// <summary>
    /// The row's timestamp. The date and time texts are empty while it is null.
    /// </summary>
    public DateTimeOffset? At { get; set; }

    /// <summary>
    /// The low settlement value. <see cref="SetSettlement"/> sets it.
    /// </summary>
    public decimal Low { get; set; }

    /// <summary>
    /// The high settlement value. <see cref="SetSettlement"/> sets it.
    /// </summary>
    public decimal High { get; set; }

    /// <summary>
    /// Whether the low and high settlement values are equal to within
    /// half a cent.
    /// </summary>
    public bool IsCertain => Math.Abs(High - Low) < 0.005m;

    /// <summary>
    /// Sets the settlement pair. <see cref="Value"/> takes the low value,
    /// and the value text and direction are refreshed.
    /// </summary>
    public void SetSettlement(decimal low, decimal high)
    {
        Low = low;
        High = high;
        // Only the low end feeds the shown value. The high end matters only through IsCertain.
        Value = low;
        // Value is a plain property that raises no change notice, so the texts built from it are
        // raised here by hand. Without these, the view keeps showing the old value and colour.
        OnPropertyChanged(nameof(ValueText));
        OnPropertyChanged(nameof(IsUp));
    }

    /// <summary>
    /// Whether this node is on the buy side.
    /// </summary>
    public bool IsBuy => Side == StockSide.Buy;

    public string ActionText => IsBuy ? "Buy" : "Sell";

    /// <summary>
    /// Shares and price as one compact figure ("200 @ 52"). It is blank
    /// while the row has no shares.
    /// </summary>
    public string SizeText =>
        Shares > 0 ? $"{Shares:0.##} @ {Price:0.##}" : string.Empty;


    /// <summary>The side of the node.</summary>
    public StockSide Side { get; init; }

    public string OutcomeTitle { get; init; }

    /// <summary>
    /// Shares, Price and Side are init-only, so SizeText and the side texts never change after
    /// construction and need no change notices.
    /// </summary>
    public decimal Shares { get; init; }

    public decimal Price { get; init; }

    /// <summary>
    /// The row's value, shown signed as money by <see cref="ValueText"/>.
    /// </summary>
    public decimal Value { get; set; }

    public string ValueText => Money(Value);

    /// <summary>
    /// Zero counts as up, matching the "+" that Money puts on zero.
    /// </summary>
    public bool IsUp => Value >= 0m;

    /// <summary>
    /// The sign comes before the dollar sign and the magnitude is shown unsigned, so -3.5 gives
    /// "-$3.50" and 0 gives "+$0.00". The decimal separator follows the current culture.
    /// </summary>
    private static string Money(decimal value) =>
        value >= 0m ? $"+${value:0.00}" : $"-${Math.Abs(value):0.00}";

    /// <summary>
    /// The "0.##" format drops trailing zeros, so 0.50 shows as "0.5" and 0.125 as "0.13". Zero or
    /// a negative value shows the dash.
    /// </summary>
    public string AvgPriceText =>
        AvgPrice <= 0m ? "—" : AvgPrice.ToString("0.##");

    /// <summary>Local date ("24 Jul 2024"); empty when there is no timestamp.</summary>
    public string TimeText => At?.ToLocalTime().ToString("dd MMM yyyy") ?? string.Empty;

    /// <summary>Local date and time ("24 Jul 07:48").</summary>
    public string StampText => At?.ToLocalTime().ToString("d MMM HH:mm") ?? string.Empty;

    /// <summary>Stamp date half ("24 Jul").</summary>
    public string DateText => At?.ToLocalTime().ToString("d MMM") ?? string.Empty;

    /// <summary>Stamp time half ("07:48").</summary>
    public string ClockText => At?.ToLocalTime().ToString("HH:mm") ?? string.Empty;

    /// <summary>Whether the row has a local time of day other than midnight.</summary>
    public bool HasClock => At is { } at && at.ToLocalTime().TimeOfDay != TimeSpan.Zero;

    /// <summary>
    /// The subtitle. <see cref="EventText"/> uses it when it is not empty.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(EventText))]
    private string? _subtitle;

    /// <summary>
    /// The event name: <see cref="Subtitle"/> when it is not empty,
    /// else <see cref="Title"/>.
    /// </summary>
    public string EventText => Subtitle is { Length: > 0 } s ? s : Title;

    /// <summary>
    /// The market name: <see cref="Market"/> when it is not empty,
    /// else <see cref="Title"/>.
    /// </summary>
    public string MarketText => Market is { Length: > 0 } m ? m : Title;

    /// <summary>
    /// Whether the market line differs from the event line.
    /// </summary>
    public bool ShowMarket => !string.Equals(MarketText, EventText, StringComparison.Ordinal);

    /// <summary>Whether the row is a trade leaf rather than a group head.</summary>
    public bool IsTrade => !IsGroup;

    /// <summary>
    /// Shares is shown as a dollar amount with up to two decimals, so 12.5 gives "$12.5", not
    /// "$12.50".
    /// </summary>
    public string StakeText => $"${Shares:0.##}";

    /// <summary>
    /// This is virtual so derived rows can relabel the side. It is the upper-case form of
    /// ActionText.
    /// </summary>
    public virtual string SideText => IsBuy ? "BUY" : "SELL";

    /// <summary>The row's title, the fallback for the event and market texts.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(EventText))]
    [NotifyPropertyChangedFor(nameof(MarketText))]
    private string _title = string.Empty;

    /// <summary>
    /// This is fixed at construction, and IsTrade is derived from it.
    /// </summary>
    public required bool IsGroup { get; init; }

    /// <summary>
    /// The market identity of the row.
    /// </summary>
    public required string MarketId { get; init; }

    /// <summary>Whether the row is expanded.</summary>
    [ObservableProperty]
    private bool _isExpanded;

    /// <summary>
    /// The head's icon image, or null when there is none.
    /// </summary>
    [ObservableProperty]
    private Bitmap? _icon;

    /// <summary>
    /// The child rows. The collection is empty for leaves.
    /// </summary>
    public ObservableCollection<HistoryNodeViewModel> Items { get; } = [];

    /// <summary>
    /// The trades of the node.
    /// </summary>
    public IReadOnlyList<StockTrade> Trades { get; init; } = Array.Empty<StockTrade>();
}
