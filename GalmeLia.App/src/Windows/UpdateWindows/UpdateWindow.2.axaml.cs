/*
 * Shows a modal update dialog backed by an UpdateViewModel, which can close the window itself;
 * Show returns a task that completes when the dialog closes.
 */
using Avalonia.Controls;
using GalmeLia.App.Extensions;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows.UpdateWindows.UpdateViews;

namespace GalmeLia.App.Windows.UpdateWindows;

public partial class UpdateWindow : Window
{
    private readonly UpdateViewModel _model;

    public UpdateWindow()
    {
        InitializeComponent();

        _model = new UpdateViewModel();
        DataContext = _model;
    }

    public UpdateWindow(UpdateInfo info, IUpdateService updates)
    {
        InitializeComponent();
        this.UseThemedIcon();

        _model = new UpdateViewModel(updates, info);
        DataContext = _model;
        _model.CloseRequested += Close;
        // Any close, whether requested by the model or by the user, exits the app when the update
        // is mandatory.
        Closed += (_, _) =>
        {
            if (_model.MustUpdate)
                App.Exit();
        };
    }

    public static Task Show(Window owner, UpdateInfo info, IUpdateService updates)
    {
        return new UpdateWindow(info, updates).ShowDialog(owner);
    }
}
