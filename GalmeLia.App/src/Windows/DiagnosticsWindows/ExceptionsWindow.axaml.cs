/*
 * Shows a live list of logged exceptions. The view model is bound as the data context, refreshed
 * once when the window opens, then every second while it stays open, and the selected entry can be
 * copied to the clipboard.
 */
using System;
using Avalonia.Controls;
using Avalonia.Input.Platform;
using Avalonia.Threading;
using GalmeLia.App.Diagnostics;

namespace GalmeLia.App.Windows.DiagnosticsWindows;

public partial class ExceptionsWindow : Window
{
    private readonly ExceptionsViewModel _viewModel = new ExceptionsViewModel();
    private readonly DispatcherTimer _timer;

    public ExceptionsWindow()
    {
        InitializeComponent();
        DataContext = _viewModel;

        // The timer is created stopped, and its Background priority lets input and rendering run
        // before each refresh.
        _timer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, OnTick);

        Opened += OnOpened;
        Closed += OnClosed;
    }

    private void OnOpened(object? sender, EventArgs e)
    {
        _viewModel.Refresh();
        _timer.Start();
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        // Stopping the timer ends the refreshes once the window is gone.
        _timer.Stop();
    }

    private void OnTick(object? sender, EventArgs e)
    {
        _viewModel.Refresh();
    }

    private async void OnCopy(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        ExceptionEntry? entry = _viewModel.Selected;
        // With no selection, copying does nothing.
        if (entry == null)
        {
            return;
        }

        IClipboard? clipboard = Clipboard;
        if (clipboard == null)
        {
            return;
        }

        // The header line carries millisecond time, level and source, and the details follow on
        // the next lines.
        string text = $"{entry.LocalTime:yyyy-MM-dd HH:mm:ss.fff} {entry.Level} [{entry.Source}] {entry.Message}"
            + Environment.NewLine + entry.Details;
        await clipboard.SetTextAsync(text);
    }
}
