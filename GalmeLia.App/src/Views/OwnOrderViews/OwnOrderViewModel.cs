using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Localization;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Views.OwnOrderViews;

/// <summary>One resting order: price and unmatched size with a Cancel. Events
/// tick the remaining size and flip the status.</summary>
public partial class OwnOrderViewModel : ObservableObject
{
    // Identity surrogate: when a manual order is placed as N hidden child legs
    // (stake split for smart fills), each leg has its own OrderId but they all
    // belong to the same user-visible cross. They are added to one visual row
    // that carries one of their IDs; this field stores that ID so
    // UpdateOrderStatus / the FullyCancelled handler can still match by the
    // old single identity. Orders without splitting leave SourceId empty or
    // equal to OrderId (IsMirror false; CancelId = OrderId anyway).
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

    // For a grouped mirror row, CancelId returns the source (the row's stored
    // OrderId) so RemoveOrderRow, the FullyCancelled handler and UpdateOrderStatus
    // match by it. For an unsplit row, SourceId is empty or equal to OrderId —
    // same target.
    public bool IsMirror => SourceId.Length > 0 && SourceId != OrderId;
    public string CancelId => SourceId.Length > 0 ? SourceId : OrderId;

    public static OwnOrderViewModel Design =>
        new OwnOrderViewModel("design", "design", "Katie Volynets", StockSide.Back)
        {
            Price = 0.42m,
            Size = 10m,
            SizeRemaining = 6m,
            Status = StockOrderStatus.WorkingOrder
        };

    [ObservableProperty] private decimal _price;
    [ObservableProperty] private decimal _size;
    [ObservableProperty] private decimal _sizeRemaining;
    [ObservableProperty] private StockOrderStatus _status;

    // waiting to be sent; set once at creation, never changes
    public bool IsWaiting { get; init; }

    /// <summary>
    /// This keeps the countdown text in step with each DelayLeft change.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(DelayText))]
    [ObservableProperty] private int _delayLeft;
    public string DelayText => Loc.T("Order_DelayLeft", DelayLeft);

    public bool IsBack => Side == StockSide.Back;
    /// <summary>
    /// Any side other than Back shows "L".
    /// </summary>
    public string SideLetter => Side == StockSide.Back ? "B" : "L";

    // Profit if the remaining size is matched at Price; zero when Price is not
    // above 1 and once filled.
    public decimal Profit => Price > 1m ? SizeRemaining * (Price - 1m) : 0m;
    /// <summary>
    /// Invariant culture keeps the dot and at most two decimals. For example, a Price of 2.5 with 6
    /// remaining gives 6 × 1.5 = 9, shown as "$9".
    /// </summary>
    public string ProfitText => Profit.ToString("$0.##", CultureInfo.InvariantCulture);

    // the small state line under the profit: sending / partial fill / rejected; empty for a clean working order
    public string StateText => Status switch
    {
        StockOrderStatus.Sent => "sending",
        StockOrderStatus.Rejected => "rejected",
        StockOrderStatus.WorkingOrder when SizeRemaining < Size => "part",
        _ => string.Empty
    };

    /// <summary>The matched part, shown in place of the state once there is one.</summary>
    public bool IsMatched => Size - SizeRemaining > 0 && Status != StockOrderStatus.Pending;
    public string MatchedText => (Size - SizeRemaining).ToString("0.##", CultureInfo.InvariantCulture) + " matched";

    public bool IsWorking => Status is StockOrderStatus.Sent or StockOrderStatus.WorkingOrder;
    public bool IsCurrent => Status == StockOrderStatus.WorkingOrder;
    public bool IsUnaccepted => Status is StockOrderStatus.Sent or StockOrderStatus.Rejected;
    /// <summary>
    /// A Sent order counts as cancellable too. A waiting order never is, and a fully matched one
    /// (SizeRemaining 0) drops out.
    /// </summary>
    public bool CanCancel => !IsWaiting && SizeRemaining > 0 && IsWorking;

    private void RaiseRisk()
    {
        OnPropertyChanged(nameof(Profit));
        OnPropertyChanged(nameof(ProfitText));
    }

    /// <summary>
    /// Price feeds only the profit figures; CanCancel and the status line do not read it.
    /// </summary>
    partial void OnPriceChanged(decimal value) => RaiseRisk();
    partial void OnSizeRemainingChanged(decimal value)
    {
        OnPropertyChanged(nameof(CanCancel));
        OnPropertyChanged(nameof(StateText));
        OnPropertyChanged(nameof(IsMatched));
        OnPropertyChanged(nameof(MatchedText));
        RaiseRisk();
    }
    /// <summary>
    /// Every property read from Status must be raised here, since nothing else tells the view it
    /// changed. CanCancel also reads SizeRemaining, so it is raised in OnSizeRemainingChanged as
    /// well.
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
