using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;

/// <summary>
/// BetDex needs a sport icon, so this per-operator row extends
/// <see cref="FavouriteItemViewModel"/>.
/// </summary>
public sealed partial class
        BetDexFavouriteItemViewModel : FavouriteItemViewModel
{
    /// <summary>The inline SVG glyph, or <c>null</c>.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasSportPicture))]
    private string? _sportPicture;

    /// <summary>The Lucide icon name used when there is no SVG glyph.</summary>
    [ObservableProperty]
    private string _sportIcon = "CircleDot";

    /// <summary>True when the row has an SVG glyph to show.</summary>
    public bool HasSportPicture => SportPicture is not null;

    /// <summary>Resolves the BetDex sport glyph.</summary>
    public void
            SetSport(string? sportId,
                     string? sportName)
    {
        // Both icon forms come from one resolve, so the SVG glyph and the Lucide fallback always
        // describe the same sport.
        var (svg,
             lucide) = BetDexSportIcon.Resolve(sportId,
                                               sportName);
        // Setting SportPicture also raises HasSportPicture, so the view switches between glyph and
        // fallback without a separate notification.
        SportPicture = svg;
        SportIcon    = lucide;
    }
}
