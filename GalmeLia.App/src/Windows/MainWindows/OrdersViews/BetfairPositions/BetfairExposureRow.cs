namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairPositions;

/// <summary>
/// One selection's line in a Betfair position's drill-down: what it pays if it wins, and the
/// back and lay stakes and prices behind it.
/// </summary>
public sealed class BetfairExposureRow
{
    public required string Title { get; init; }
    public required decimal Amount { get; init; }
    public decimal BackStake { get; init; }
    public decimal BackPrice { get; init; }
    public decimal LayStake { get; init; }
    public decimal LayPrice { get; init; }

    public string AmountText => Amount >= 0m ? $"+{Amount:0.00}" : $"-{Math.Abs(Amount):0.00}";
    public bool IsUp => Amount >= 0m;
}
