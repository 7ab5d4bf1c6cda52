/*
 * Sets up the main window: its title shows the version and the logged-in stock, it sits on a
 * chosen screen at full working-area height, and it restores its saved width. Closing asks for
 * confirmation unless CloseToConnection was called, and the two flags let the second Close
 * through. On close the width is saved, and ExitRequested is raised only after a confirmed exit.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Hosting;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Notifications;
using GalmeLia.App.Stocks;
using GalmeLia.App.Windows.Dialogs;
using GalmeLia.App.Windows.WindowStates;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.MainWindows;

public partial class MainWindow : Window, INotificationShow
{
    private readonly WindowNotificationManager _manager;
    private readonly IWindowManager? _windows;
    private bool _exitApp;
    private bool _backToConnection;

    public event EventHandler? ExitRequested;

    public MainWindow()
    {
        this.InitializeComponent();
        Title                = $"GalmeLia v.{AppInfo.Version}";
        _manager             = new WindowNotificationManager(this) { MaxItems = 3 };

        if (Avalonia.Controls.Design.IsDesignMode)
            Avalonia.Controls.Design.SetDataContext(this, new MainViewModel());
    }

    public MainWindow(int screenIndex, IWindowManager windows)
    {
        this.InitializeComponent();
        _windows = windows;

        var loginStock = App.Services.GetRequiredService<IStockSession>().LoggedInTo;
        Title                = $"GalmeLia v.{AppInfo.Version} — {StockBrand.Name(loginStock)}";
        _manager             = new WindowNotificationManager(this) { MaxItems = 3 };

        // Out-of-range indices fall back to the first screen, so 5 with two screens gives screen
        // 0.
        var screen = screenIndex > 0 && screenIndex < Screens.All.Count
            ? Screens.All[screenIndex]
            : Screens.All[0];
        Position = screen.WorkingArea.Position;
        // The working area is in physical pixels, so dividing by Scaling gives device-independent
        // units.
        Height = screen.WorkingArea.Height / screen.Scaling;

        var saved = WindowStateStore.Restore(this, GetType().Name);
        // A missing or non-positive saved width falls back to 300.
        Width = saved?.Width is > 0 ? saved.Width.Value : 300;

        // Once the window is open its frame size is known, so the height is recomputed to leave
        // room for the title bar.
        Opened += (_, _) => FitToWorkArea();
        Closing += OnClosing;
        Closed  += OnClosed;

        // Tunnel routing sees the key before any focused child control can handle it.
        AddHandler(KeyDownEvent, OnGlobalKeyDown, RoutingStrategies.Tunnel);
    }

    private void FitToWorkArea()
    {
        var screen = Screens.ScreenFromWindow(this) ?? Screens.Primary;
        if (screen is null)
            return;
        // Chrome is the frame height minus the client height: 1040 px at scaling 1.25 is 832, and
        // 32 of chrome leaves 800.
        var chrome = (FrameSize ?? Bounds.Size).Height - ClientSize.Height;
        Height   = screen.WorkingArea.Height  / screen.Scaling - chrome;
        Position = screen.WorkingArea.Position;
    }

    private void OnGlobalKeyDown(object? sender, KeyEventArgs e)
    {
        if (e.Key == Key.F5 && e.KeyModifiers == KeyModifiers.Control)
        {
            _windows?.OpenApiStats();
            e.Handled = true;
        }
    }

    public void CloseToConnection()
    {
        _backToConnection = true;
        Close();
    }

    private async void OnClosing(object? sender, WindowClosingEventArgs e)
    {
        if (_exitApp || _backToConnection) return;

        // The close must be cancelled before the await. A confirmed answer then calls Close again
        // with _exitApp set, which the guard above lets pass.
        e.Cancel = true;

        if (await ConfirmWindow.Show(this, Loc.T("Main_Close_Title"), Loc.T("Main_Close_Body")))
        {
            _exitApp = true;
            Close();
        }
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        var data = new WindowSettings { Width = (int)Width };
        WindowStateStore.Save(this, GetType().Name, data);

        // Returning to the connection screen saves the width but does not raise ExitRequested.
        if (_exitApp)
            ExitRequested?.Invoke(this, EventArgs.Empty);
    }

    public void Show(NotificationType type, string title, string message)
        => _manager.Show(
            new Notification(title, message, NotificationType.Information, TimeSpan.FromSeconds(10)),
            type,
            classes: new[] { "Light" });

    public int GetScreenIndex()
        => WindowStateStore.GetScreenIndex(this);

}
