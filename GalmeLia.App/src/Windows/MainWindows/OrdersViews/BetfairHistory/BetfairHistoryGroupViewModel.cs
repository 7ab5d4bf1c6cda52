using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls.Templates;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairHistory;

/// <summary>
/// A date-grouping node in the Betfair History tree.
///
/// Beyond the shared header (date, count, settled result) it carries the group's sport,
/// resolved from its trades when it is filled: the sport picture drives the sport tile, and
/// <see cref="SportIcon"/> is the single-glyph sport icon.
/// </summary>
public sealed partial class BetfairHistoryGroupViewModel : HistoryNodeViewModel
{
    /// <summary>
    /// True once every trade in the group is settled.
    /// </summary>
    [ObservableProperty]
    private bool _isSettled;

    /// <summary>The resolved sport picture. Null when the group's sport has no picture.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasSportPicture))]
    private string _sportPicture;

    /// <summary>
    /// The sport's single-glyph icon, shown in the tile when there is no picture.
    /// </summary>
    [ObservableProperty]
    private string _sportIcon = "CircleDot";

    /// <summary>
    /// Raised through NotifyPropertyChangedFor on SportPicture, so bindings see it change without a
    /// setter of its own.
    /// </summary>
    public bool HasSportPicture => SportPicture != null;

    /// <summary>
    /// Resolves and applies the sport from its id / name.
    /// </summary>
    public void SetSport(string sportId, string sportName)
    {
        var (picture, icon) = BetfairPositions.BetfairSportIcon.Resolve(sportId, sportName);

        // Both values are overwritten on every call, so a sport with no picture clears one set
        // earlier.
        SportPicture = picture;
        SportIcon = icon;
    }
}
