using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Core = GalmeLia.Engine.Stock.Bot.Core.State;
using GalmeLia.Engine.Stock.Bot.Core.Extensions.Collections;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.LadderViews;

/// <summary>
/// One ladder's settings — price depth, show-traded, and the stake quick-button
/// preset. Binds to one <see cref="Core.YouState"/> (a synthetic one for the
/// General Settings editor, a user's own for their per-user Ladder view, or
/// the logged-in account's for the in-bot ladder).
/// </summary>
public partial class LadderSettingsViewModel : ObservableObject
{
    /// <summary>
    /// The need field initializer runs before this body, so the loop always sees all seven depths.
    /// </summary>
    public LadderSettingsViewModel(Core.YouState you)
    {
        _you = you;

        var depths = new List<DepthOption>();
        foreach (var value in need)
            depths.Add(new DepthOption(value, value.ToString()));
        Depths = depths;

        // Snap a persisted depth onto the nearest supported option.
        SelectedDepth = Depths
            .OrderBy(o => Math.Abs(o.Value - (_you.LadderPriceCount ?? 8)))
            .FirstOrDefault() ?? Depths[0];

        ShowTraded = _you.LadderShowTradedChance ?? false;
        // The stake values are joined with three spaces: [2, 5, 10] becomes "2   5   10". A null
        // list gives "".
        Stakes = string.Join("   ", _you.LadderStakeValues ?? []);
    }

    private readonly Core.YouState _you;
    private readonly int[] need = [ 4, 6, 8, 12, 16, 32, 64 ];

    public IReadOnlyList<DepthOption> Depths { get; }

    /// <summary>How many prices the ladder renders.</summary>
    [ObservableProperty]
    public partial DepthOption SelectedDepth { get; set; } = null!;

    /// <summary>When on, traded prices show the opposite direction's matched
    /// chance — flipped over 50% — instead of hiding it.</summary>
    [ObservableProperty]
    public partial bool ShowTraded { get; set; }

    /// <summary>The stake quick-button preset as space-separated whole numbers
    /// in the account's currency (seed "2 5 10 25 100"). Each becomes a
    /// clickable button in the ladder stake column.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasStakesError))]
    public partial string Stakes { get; set; } = "";

    /// <summary>Non-empty explains why <see cref="Stakes"/> was rejected.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasStakesError))]
    public partial string? StakesError { get; set; }

    public bool HasStakesError => !string.IsNullOrEmpty(StakesError);
}

public partial class DepthOption : ObservableObject
{
    /// <summary>
    /// Key receives the digits, e.g. "16". Title stays null until assigned, so the combo box shows
    /// nothing until then.
    /// </summary>
    public DepthOption(int value, string key)
    {
        Value = value;
        Key = key;
    }

    /// <summary>Ladder rows per side (the same <c>MaxPrice</c> value the
    /// ladder's price-count setting uses).</summary>
    public int Value { get; }

    /// <summary>Loc key holding the number shown to the user, e.g. <c>"4"</c>.</summary>
    public string Key { get; }

    [ObservableProperty]
    public partial string? Title { get; set; }

    public override string? ToString() => Title;
}
