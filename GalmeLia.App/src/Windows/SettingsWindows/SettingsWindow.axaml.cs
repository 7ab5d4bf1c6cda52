/*
 * Opens a modal settings window whose view model is built from the application's services, except
 * in the designer preview.
 */
using System.Threading.Tasks;
using Avalonia.Controls;

namespace GalmeLia.App.Windows.SettingsWindows;

public partial class SettingsWindow : Window
{
    public SettingsWindow()
    {
        InitializeComponent();

        if (Design.IsDesignMode)
            return;
        DataContext = new SettingsViews.SettingsViewModel(App.Services);
    }

    public static Task Open(Window owner)
    {
        var w = new SettingsWindow();
        // The returned task completes when the dialog closes.
        return w.ShowDialog(owner);
    }
}
