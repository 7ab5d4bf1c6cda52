using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Automation;
using GalmeLia.App.Docks;
using GalmeLia.App.Docks.Models;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows;
using GalmeLia.App.Windows.ConnectionWindows;
using GalmeLia.App.Windows.DiagnosticsWindows;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Windows.SettingsWindows;
using GalmeLia.App.Windows.TennisWindows;
using GalmeLia.App.Windows.UpdateWindows;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Managers.Windows;

/// <summary>
/// Owns every window of the program: the connection window, the main window, one window per
/// opened market (kept by kind and id, so asking again raises it), the bot workbench and the
/// diagnostics windows. Windows opened for a market are placed beside the main window.
/// </summary>
public sealed class WindowManager : IWindowManager
{
    private readonly IServiceProvider _services;
    private readonly WindowPlacement _placement;
    private readonly Dictionary<(string Kind, string Id), Window> _marketWindows = [];

    private ConnectionWindow? _connection;
    private MainWindow? _main;
    private DocksWindow? _docks;
    private ApiStatsWindow? _apiStats;
    private ExceptionsWindow? _exceptions;
    private LadderWindow? _lastLadder;

    /// <summary>
    /// Services are resolved when a window needs them, since the trading session and the
    /// automation themselves depend on this manager.
    /// </summary>
    public WindowManager(IServiceProvider services, WindowPlacement placement)
    {
        _services = services;
        _placement = placement;
    }

    public event EventHandler? ExitRequested;

    public ConnectionWindow OpenConnection()
    {
        _connection ??= new ConnectionWindow();
        _connection.Show();
        return _connection;
    }

    public void ShowMain()
    {
        var connection = _connection ?? OpenConnection();
        var main = new MainWindow(connection.GetScreenIndex(), this);
        main.ExitRequested += (_, _) => ExitRequested?.Invoke(this, EventArgs.Empty);
        main.Closed += (_, _) =>
        {
            if (ReferenceEquals(_main, main)) _main = null;
        };
        _main = main;
        main.Show();
        // Hidden, not closed: a return to the connection shows the same window again.
        connection.Hide();
    }

    public void CloseTradingWindows()
    {
        // Copied first: each Close raises Closed, which removes the entry.
        foreach (var window in _marketWindows.Values.ToArray()) window.Close();
        _docks?.Close();
    }

    public void ReturnToConnection()
    {
        // The connection window is shown before the main window goes, so closing the main window
        // never leaves the program without a window.
        OpenConnection();
        _main?.CloseToConnection();
    }

    public void CloseAll()
    {
        CloseTradingWindows();
        _apiStats?.Close();
        _exceptions?.Close();
        _connection?.Close();
        _main?.CloseToConnection();
    }

    public void OpenLadder(StockMarket market, StockLadder? ladder = null) =>
        TrackAndShow("LadderWindow", market.EventId ?? market.Id, () => Remembered(new LadderWindow(market, ladder!)),
            reuse: already => (already as LadderWindow)?.AddMarket(market, ladder!));

    public void OpenTennis(StockMarket market) =>
        TrackAndShow("TennisWindow", market.Id, () => new TennisWindow(market));

    public void OpenDocks()
    {
        if (_docks is not null)
        {
            BringToFront(_docks);
            return;
        }

        // LadderPick is handed over as a delegate, so the workbench reads the ladder current at
        // the time of use.
        var window = new DocksWindow(new DocksViewModel(_services.GetRequiredService<IAutomationService>(), LadderPick));
        _docks = window;
        window.Closed += (_, _) =>
        {
            if (ReferenceEquals(_docks, window)) _docks = null;
        };
        if (_main is null || !_placement.FillBesideMain(window, _main)) PlaceNearMain(window);
        window.Show();
    }

    public void OpenApiStats()
    {
        if (_apiStats is not null)
        {
            BringToFront(_apiStats);
            return;
        }

        var window = new ApiStatsWindow();
        _apiStats = window;
        window.Closed += (_, _) =>
        {
            if (ReferenceEquals(_apiStats, window)) _apiStats = null;
        };
        PlaceNearMain(window);
        window.Show();
    }

    public void OpenExceptions()
    {
        if (_exceptions is not null)
        {
            BringToFront(_exceptions);
            return;
        }

        var window = new ExceptionsWindow();
        _exceptions = window;
        window.Closed += (_, _) =>
        {
            if (ReferenceEquals(_exceptions, window)) _exceptions = null;
        };
        PlaceNearMain(window);
        window.Show();
    }

    /// <summary>The most recently activated ladder's pick, else any open ladder's; null with none open.</summary>
    public LadderPick LadderPick()
    {
        var ladder = _lastLadder ?? _marketWindows.Values.OfType<LadderWindow>().LastOrDefault();
        return ladder?.Pick()!;
    }

    public Window DialogOwner() => _main?.IsVisible == true ? _main : OpenConnection();

    public Task OpenSettings() => SettingsWindow.Open(DialogOwner());

    /// <summary>True when the program must end: the update was installed, or it is mandatory.</summary>
    public async Task<bool> ShowUpdate(UpdateInfo info)
    {
        var window = new UpdateWindow(info, _services.GetRequiredService<IUpdateService>());
        await window.ShowDialog(DialogOwner());
        return window.MustExit;
    }

    private LadderWindow Remembered(LadderWindow window)
    {
        _lastLadder = window;
        window.Activated += (_, _) => _lastLadder = window;
        window.Closed += (_, _) =>
        {
            if (ReferenceEquals(_lastLadder, window)) _lastLadder = null;
        };
        return window;
    }

    // A market window keeps the layout its user arranged, so asking for it again raises it rather
    // than opening a second copy.
    private void TrackAndShow(string kind, string id, Func<Window> create, Action<Window>? reuse = null)
    {
        var key = (kind, id);
        if (_marketWindows.TryGetValue(key, out var already))
        {
            reuse?.Invoke(already);
            BringToFront(already);
            return;
        }

        var window = create();
        if (_main is not null)
        {
            if (window is LadderWindow) _placement.MatchMainHeight(window, _main);
            // The window is not tracked yet, so the first market window takes slot 0.
            _placement.PlaceBesideMain(window, _main, _marketWindows.Count);
        }

        window.Closed += (_, _) =>
        {
            if (_marketWindows.TryGetValue(key, out var tracked) && ReferenceEquals(tracked, window))
                _marketWindows.Remove(key);
        };
        _marketWindows[key] = window;
        window.Show();
    }

    private void PlaceNearMain(Window window)
    {
        if (_main is not null) _placement.PlaceBesideMain(window, _main, _marketWindows.Count);
    }

    private static void BringToFront(Window window)
    {
        if (window.WindowState == WindowState.Minimized) window.WindowState = WindowState.Normal;
        window.Show();
        window.Activate();
    }
}
