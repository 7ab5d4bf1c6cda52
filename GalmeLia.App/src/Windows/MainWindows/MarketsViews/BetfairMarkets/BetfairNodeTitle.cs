using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets;

/// <summary>
/// What a country or market row of the Betfair markets tree shows: its name, flags, a lock and a
/// pin toggle.
/// </summary>
public partial class BetfairNodeTitle : ObservableObject
{
    public required string Name { get; init; }

    public bool IsSecondaryText { get; init; }

    public IReadOnlyList<object> FlagIcons { get; init; } = [];

    public bool IsVisible { get; init; } = true;

    /// <summary>Shows the lock.</summary>
    public bool HasAccess { get; init; }

    [ObservableProperty]
    private bool _pin;
}
