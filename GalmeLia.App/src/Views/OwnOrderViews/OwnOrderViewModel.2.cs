using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Localization;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Views.OwnOrderViews;

// One row in the own-orders table. Mutable status fields so the panel can
// update a row in place as fills/cancels come in, instead of the table
// having to be rebuilt.
public partial class OwnOrderViewModel : ObservableObject
{
    [ObservableProperty]
    private decimal _price;

    [ObservableProperty]
    private decimal _size;

    [ObservableProperty]
    private decimal _sizeRemaining;

    [ObservableProperty]
    private StockOrderStatus _status;

    public string SourceId { get; init; } = string.Empty;

    public OwnOrderViewModel(string orderId, string runnerId, string outcomeTitle, StockSide side)
    {
        OrderId = orderId;
        RunnerId = runnerId;
        OutcomeTitle = outcomeTitle;
        Side = side;
    }

    public string OrderId { get; }
    public string RunnerId { get; }
    public string OutcomeTitle { get; }
    public StockSide Side { get; }
    /// <summary>
    /// An empty SourceId means the row is its own order. Otherwise the row mirrors another order,
    /// unless SourceId equals OrderId.
    /// </summary>
    public bool IsMirror => SourceId.Length > 0 && SourceId != OrderId;
    /// <summary>
    /// Cancels target the source order when there is one, so a mirror row cancels the order it
    /// copies.
    /// </summary>
    public string CancelId => SourceId.Length > 0 ? SourceId : OrderId;
    public static OwnOrderViewModel Design => new("design", "design", "Katie Volynets", StockSide.Back) { Price = 0.42M, Size = 10, SizeRemaining = 6, Status = StockOrderStatus.PartiallyMatched };

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DelayText))]
    private int _delayLeft;

    public bool IsWaiting { get; init; }
    public string DelayText => Loc.T("Order_DelayLeft", DelayLeft);

    public bool IsBack => Side == StockSide.Back;

    public string SideLetter => Side == StockSide.Back ? "B" : "L";

    // The "still waiting on the book" state — not yet accepted, or only
    // part-matched so there's a real chance it can't be fully filled.
    public bool IsWorking => Status is StockOrderStatus.Sending or StockOrderStatus.Accepted or StockOrderStatus.PartiallyMatched;

    // Still on the book right now, one way or another — sitting there
    // untouched or part-matched.
    public bool IsCurrent => Status is StockOrderStatus.Accepted or StockOrderStatus.PartiallyMatched;

    public bool IsUnaccepted => Status is StockOrderStatus.Sending or StockOrderStatus.Rejected;

    /// <summary>
    /// Both the remaining size and the status are checked. IsWaiting is init-only, so only
    /// SizeRemaining and Status changes need to re-raise this.
    /// </summary>
    public bool CanCancel => !IsWaiting && SizeRemaining > 0
        && Status is StockOrderStatus.Sending or StockOrderStatus.Accepted or StockOrderStatus.PartiallyMatched;

    // Profit if the not-yet-matched part is filled: each decimal odds unit
    // above 1 pays out on SizeRemaining, so the figure drains as the order
    // fills rather than staying at the original size.
    public decimal Profit
    {
        get
        {
            // Decimal odds pay Price − 1 per unit of SizeRemaining. For example, price 3 with 6
            // remaining gives 6 × 2 = 12. A price of 1 or below yields 0.
            return Price > 1 ? SizeRemaining * (Price - 1) : 0;
        }
    }

    // The $ payout, shown with up to two decimals.
    public string ProfitText => Profit.ToString("$0.##", System.Globalization.CultureInfo.InvariantCulture);

    // Short status label inside the order cell. Empty for any state that
    // needs no label.
    public string StateText => Status switch
    {
        StockOrderStatus.Sending => "sending",
        StockOrderStatus.Rejected => "rejected",
        StockOrderStatus.PartiallyMatched => "part",
        _ => string.Empty,
    };

    private void RaiseRisk()
    {
        OnPropertyChanged(nameof(Profit));
        OnPropertyChanged(nameof(ProfitText));
    }

    partial void OnPriceChanged(decimal value)
    {
        RaiseRisk();
    }

    /// <summary>
    /// Size is not used by Profit or CanCancel, so only SizeRemaining needs these raises.
    /// </summary>
    partial void OnSizeRemainingChanged(decimal value)
    {
        OnPropertyChanged(nameof(CanCancel));
        RaiseRisk();
    }

    /// <summary>
    /// Every status-derived flag and label is raised here. Any new Status-based property must be
    /// added to this list.
    /// </summary>
    partial void OnStatusChanged(StockOrderStatus value)
    {
        OnPropertyChanged(nameof(CanCancel));
        OnPropertyChanged(nameof(IsWorking));
        OnPropertyChanged(nameof(IsCurrent));
        OnPropertyChanged(nameof(IsUnaccepted));
        OnPropertyChanged(nameof(StateText));
    }
}
