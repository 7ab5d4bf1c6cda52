using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.PropertyGrid.Controls;
using System.ComponentModel;

namespace GalmeLia.App.Windows.TennisWindows.Views;

/// <summary>THE TENNIS bot editor — shows the bot settings in a property grid</summary>
public partial class TennisBotView : UserControl
{
    private TennisWindowViewModel? _model;

    /// <summary>Build the view and watch the data context</summary>
    public TennisBotView()
    {
        InitializeComponent();
        // Detaching drops the subscription, so the model's event no longer holds a reference to
        // this view.
        DataContextChanged += (_, _) => Watch(DataContext as TennisWindowViewModel);
        DetachedFromVisualTree += (_, _) => Watch(null);
        AttachedToVisualTree += (_, _) => Watch(DataContext as TennisWindowViewModel);
    }

    /// <summary>Watch the model for changes of its running state</summary>
    private void Watch(
        TennisWindowViewModel? model)
    {
        // Unhook the previous model first; otherwise it would still call Show on this view.
        if (_model != null)
            _model.PropertyChanged
                -= OnModelChanged;
        _model = model;
        if (_model != null)
            _model.PropertyChanged +=
                OnModelChanged;
        Show();
    }

    /// <summary>Flip read-only when the model's mode changes</summary>
    private void OnModelChanged(
        object? sender,
        PropertyChangedEventArgs e)
    {
        if (e.PropertyName
            == nameof(TennisWindowViewModel.BotRunning))
            Show();
    }

    /// <summary>átadja az adatokat, beállítja a csak olvasható módot</summary>
    private void Show()
    {
        // With no model the grid is read-only and empty; editing is allowed only when BotRunning
        // is false.
        Grid.IsReadOnly
            = _model?.BotRunning ?? true;
        Grid.DataContext
            = _model?.BotSetting;
    }
}
