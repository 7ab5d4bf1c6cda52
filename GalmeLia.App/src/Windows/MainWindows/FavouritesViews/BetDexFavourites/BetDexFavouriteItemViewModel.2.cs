/*
 * Holds a favourites row's sport image and icon name, which are always set together by SetSport
 * from the market's sport id and name. Changing SportPicture also raises a change for
 * HasSportPicture, so bound views can choose between the picture and the icon.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;

/// <summary>BetDex favourite row. Sport icon resolved from the market's sport.</summary>
public sealed partial class BetDexFavouriteItemViewModel : FavouriteItemViewModel
{
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasSportPicture))]
    public partial string? SportPicture { get; set; }

    /// <summary>
    /// Stays "CircleDot" until SetSport runs.
    /// </summary>
    [ObservableProperty]
    private string _sportIcon = "CircleDot";

    public bool HasSportPicture => SportPicture is not null;

    public void SetSport(string? sportId, string? sportName)
    {
        // The first value from Resolve goes to SportPicture and may be null; the second becomes
        // SportIcon.
        var (res, fa) = BetDexSportIcon.Resolve(sportId, sportName);
        SportPicture = res;
        SportIcon = fa;
    }
}
