/*
 * Window showing an update through UpdateViewModel. The constructor taking info and a service
 * closes the window when the model raises CloseRequested, and MustExit tells the caller whether
 * the app should quit afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows.UpdateWindows.UpdateViews;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using GalmeLia.App.Localization;

namespace GalmeLia.App.Windows.UpdateWindows;
public partial class UpdateWindow : Window
{
    private readonly UpdateViewModel _model;

    /// <summary>
    /// This constructor builds an empty model and never hooks CloseRequested.
    /// </summary>
    public UpdateWindow()
    {
        InitializeComponent();
        _model = new UpdateViewModel();
        DataContext = _model;
    }

    public UpdateWindow(UpdateInfo info, IUpdateService updates)
    {
        InitializeComponent();
        _model = new UpdateViewModel(updates, info);
        DataContext = _model;
        _model.CloseRequested += Close;
    }
    public bool MustExit => _model.Installed || _model.MustUpdate;
}
