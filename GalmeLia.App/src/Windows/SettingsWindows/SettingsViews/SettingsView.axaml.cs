using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews;

/// <summary>
/// The settings tabs; the window gives it a <see cref="SettingsViewModel"/>.
/// </summary>
public partial class SettingsView : UserControl
{
    public SettingsView()
        => InitializeComponent();
}
