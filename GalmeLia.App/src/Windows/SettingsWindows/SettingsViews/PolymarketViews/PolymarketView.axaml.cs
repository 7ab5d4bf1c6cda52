/*
 * Code-behind whose constructor only loads the Polymarket settings view's markup.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.PolymarketViews;

public partial class PolymarketView : UserControl
{
    public PolymarketView()
        => InitializeComponent();
}
