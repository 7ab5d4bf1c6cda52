using Avalonia.Controls;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;

/// <summary>
/// A BetDEX favourite row: the generic row with the sport's glyph in front. Its data context is the row.
/// </summary>
public partial class BetDexFavouriteItemView : UserControl
{
    public BetDexFavouriteItemView()
    {
        InitializeComponent();
    }
}
