/*
 * Code-behind whose constructor only loads the general settings view's markup.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.GeneralViews;

public partial class GeneralView : UserControl
{
    public GeneralView()
        => InitializeComponent();
}
