/*
 * Runs application startup and shutdown for the Avalonia desktop lifetime. StartAsync applies
 * language, property grid, crash, log and theme setup, then opens the connection window as the
 * main window and waits on the terms gate. Ready completes only if the terms are accepted;
 * otherwise the app shuts down. Exit closes the trading session and all windows, then posts
 * shutdown to the UI thread. The first shutdown request is cancelled so that exit telemetry can
 * flush, and shutdown is then posted again.
 */
using System;
using System.Threading.Tasks;
using GalmeLia.App.Docks;
using GalmeLia.App.Localization;
using GalmeLia.App.Logging;
using GalmeLia.App.Windows.ConnectionWindows;
using GalmeLia.App.Legal;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Diagnostics;
using GalmeLia.App.Telemetry;
using GalmeLia.App.Windows.TermsWindows;
using GalmeLia.App.Services.Themes;
using GalmeLia.App.Managers.Windows;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Threading;

namespace GalmeLia.App.Hosting
{
    public sealed class AppLifetime : IAppLifetime
    {
        private readonly ISettingManager _settings;
        private readonly ILocalization _localization;
        private readonly ITermsService _terms;
        private readonly ITelemetry _telemetry;
        private readonly IThemeService _themes;
        private readonly IWindowManager _windows;
        private readonly ITradingSession _tradingSession;
        private IClassicDesktopStyleApplicationLifetime _desktop;
        private readonly PropertyGridSetup _propertyGrid;
        /// <summary>
        /// Completed only by StartAsync after the terms gate passes, so when the terms are declined
        /// Ready never completes.
        /// </summary>
        private readonly TaskCompletionSource _ready = new TaskCompletionSource();
        /// <summary>
        /// Set on the first shutdown request so that any later request is let through instead of
        /// being cancelled again.
        /// </summary>
        private bool _exiting;

        public AppLifetime(
            ISettingManager settings,
            ILocalization localization,
            ITermsService terms,
            ITelemetry telemetry,
            IThemeService themes,
            IWindowManager windows,
            ITradingSession tradingSession,
            PropertyGridSetup propertyGrid
            )
        {
            _propertyGrid = propertyGrid;

            _settings = settings;

            _localization = localization;

            _terms = terms;

            _telemetry = telemetry;

            _themes = themes;

            _windows = windows;

            _tradingSession = tradingSession;
        }

        public Task Ready => _ready.Task;

        public async Task StartAsync(IClassicDesktopStyleApplicationLifetime desktop)
        {
            _desktop = desktop;

            // OnExplicitShutdown keeps the app alive while the connection and terms windows open
            // and close. The mode is switched to OnLastWindowClose only once the terms are
            // accepted.
            desktop.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            _localization.Language = _settings.Settings.General.Language;

            _propertyGrid.Apply();

            CrashGuard.WatchDispatcher();

            CrashGuard.Attach(_telemetry);

            ApiMeterLog.Start();

            LogSetup.Apply(_settings.Settings.Logging.WriteLog);

            _themes.Apply(_settings.Settings.General.Theme);

            _telemetry.Track(TelemetryKind.Start);

            desktop.ShutdownRequested += OnShutdownRequested;

            _windows.ExitRequested += OnExitRequested;

            ConnectionWindow connection = _windows.OpenConnection();

            desktop.MainWindow = connection;

            // Not awaited, so the start event flushes in the background while the terms gate runs.
            _telemetry.FlushAsync(TimeSpan.FromSeconds(5));

            if (!await TermsWindow.Gate(_terms, _settings, connection))
            {
                desktop.Shutdown();

                return;
            }

            desktop.ShutdownMode = ShutdownMode.OnLastWindowClose;

            _ready.TrySetResult();
        }

        public void Exit()
        {
            _tradingSession.Close();
            _windows.CloseAll();

            Dispatcher.UIThread.Post(Shutdown);
        }

        private void OnExitRequested(object sender, EventArgs e) => Exit();

        private void OnShutdownRequested(object sender, ShutdownRequestedEventArgs e)
        {
            if (_exiting)
                return;

            _exiting = true;

            // Cancels this shutdown so the exit telemetry can flush first; FlushAndShutdownAsync
            // then requests shutdown itself.
            e.Cancel = true;

            _telemetry.Track(TelemetryKind.Exit);

            FlushAndShutdownAsync();
        }

        private async Task FlushAndShutdownAsync()
        {
            // A flush failure or timeout is only logged, so shutdown still goes ahead.
            try { await _telemetry.FlushAsync(TimeSpan.FromSeconds(3)); }

            catch (Exception exception) { Program.Logger.Debug(exception, "[ALT][FlushAndShutdownAsync] Telemetry did not flush on exit."); }

            Dispatcher.UIThread.Post(Shutdown);
        }

        private void Shutdown() => _desktop?.Shutdown();
    }
}
