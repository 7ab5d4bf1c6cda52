/*
 * Code-behind whose constructor only loads the ladder settings view's markup.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.LadderViews;

public partial class LadderView : UserControl
{
    public LadderView()
        => InitializeComponent();
}
