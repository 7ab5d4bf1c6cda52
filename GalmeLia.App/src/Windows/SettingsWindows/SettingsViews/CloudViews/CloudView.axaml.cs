/*
 * Code-behind whose constructor only loads the cloud settings view's markup.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.CloudViews;

public partial class CloudView : UserControl
{
    public CloudView()
    {
        InitializeComponent();
    }
}
