/*
 * Binds the window to an API stats view model and refreshes it every second on a
 * background-priority timer, only between opening and closing.
 */
using System;
using Avalonia.Controls;
using Avalonia.Threading;
using GalmeLia.App.Windows.DiagnosticsWindows;

namespace GalmeLia.App.Windows.DiagnosticsWindows
{
    public partial class ApiStatsWindow : Window
    {
        // Refresh-only while window is open.
        private readonly ApiStatsViewModel _viewModel = new();
        private readonly DispatcherTimer _timer;

        public ApiStatsWindow()
        {
            InitializeComponent();
            DataContext = _viewModel;
            _timer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, (_, _) => _viewModel.Refresh());
            // Refreshing first fills the view at once instead of after the first one-second tick.
            Opened += (_, _) => { _viewModel.Refresh(); _timer.Start(); };
            // Stopping here ends the refresh ticks for a closed window.
            Closed += (_, _) => _timer.Stop();
        }
    }
}
