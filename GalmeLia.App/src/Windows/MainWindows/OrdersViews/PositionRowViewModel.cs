using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// One held runner on the Positions page: what it pays if it wins and if it loses, and whether
/// it can be levelled (green-up) or opened.
/// </summary>
public partial class PositionRowViewModel : ObservableObject
{
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }

    [ObservableProperty] private string _runnerName = string.Empty;
    [ObservableProperty] private string? _marketName;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(WinText), nameof(WinIsUp), nameof(WinIsDown), nameof(CanGreenUp))]
    private decimal _win;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(LoseText), nameof(LoseIsUp), nameof(LoseIsDown), nameof(CanGreenUp))]
    private decimal _lose;

    /// <summary>A green-up or open is running for this row.</summary>
    [ObservableProperty] private bool _isBusy;

    public bool IsFirst { get; set; }
    public bool IsSettled { get; set; }
    public bool CanOpen { get; set; } = true;

    public string WinText => Money(Win);
    public string LoseText => Money(Lose);
    public bool WinIsUp => Win > 0m;
    public bool WinIsDown => Win < 0m;
    public bool LoseIsUp => Lose > 0m;
    public bool LoseIsDown => Lose < 0m;

    /// <summary>
    /// Only an open market whose two outcomes differ can be levelled; half a cent apart counts as level.
    /// </summary>
    public bool CanGreenUp => !IsSettled && Math.Abs(Win - Lose) >= 0.005m;

    /// <summary>-3.5 shows as "-$3.50", 0 as "+$0.00".</summary>
    private static string Money(decimal value) => value >= 0 ? "+$" + value.ToString("0.00") : "-$" + Math.Abs(value).ToString("0.00");
}

/// <summary>One event card: its title, when it starts, and its held runners.</summary>
public sealed class PositionEventViewModel
{
    public required string Title { get; init; }
    public required string Stamp { get; init; }
    public required IReadOnlyList<PositionRowViewModel> Rows { get; init; }
}
