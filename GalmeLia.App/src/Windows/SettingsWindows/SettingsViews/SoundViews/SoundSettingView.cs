using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews;

/// <summary>
/// The Sounds tab. Its SoundSettingView.axaml.cs holds older view-model copies and stays out of
/// the build, so the view's code-behind is here.
/// </summary>
public partial class SoundSettingView : Grid
{
    public SoundSettingView()
        => InitializeComponent();
}
