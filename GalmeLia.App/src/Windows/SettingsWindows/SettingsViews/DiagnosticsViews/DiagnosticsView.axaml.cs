/*
 * Code-behind whose constructor only loads the diagnostics settings view's markup.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.DiagnosticsViews;

public partial class DiagnosticsView : UserControl
{
    public DiagnosticsView() => InitializeComponent();
}
