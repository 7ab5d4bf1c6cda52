/*
 * Places the main view on a chosen screen at the full working-area height, restores its saved
 * width, and shows in-window notifications. A close asks for confirmation unless it comes from
 * CloseToConnection or an exit that was already confirmed. The confirmed path sets _exitApp and
 * closes again, and OnClosed then saves the width and exits the app. Ctrl+F5 anywhere in the
 * window opens the API stats window.
 */
using System.ComponentModel;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Input;
using Avalonia.Interactivity;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Extensions;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.App.Types;
using GalmeLia.App.Windows.Dialogs;
using Avalonia.Platform.Storage;
using Control = Avalonia.Controls.Control;
using Size = Avalonia.Size;

namespace GalmeLia.App.Windows.MainWindows;

public partial class MainWindow : Window, INotificationShow
{
    private readonly WindowNotificationManager _manager;
    private bool _exitApp;
    private bool _backToConnection;
    
    /// <summary>
    /// For Designer
    /// </summary>
    public MainWindow()
    {
        InitializeComponent();
        Title = "GalmeLia v." + AppInfo.Version;
        _manager = new WindowNotificationManager(this) { MaxItems = 3 };
        if (Design.IsDesignMode)
            Design.SetDataContext(this, new MainViewModel());
    }
    
    public MainWindow(int screenIndex)
    {
        InitializeComponent();
        var stock = App.Services.GetRequiredService<IStockSession>().LoggedInTo;
        Title = $"GalmeLia v.{AppInfo.Version} — {AppTypes.StockBrand.Name(stock)}";
        this.UseThemedIcon();

        _manager = new WindowNotificationManager(this) { MaxItems = 3 };
        
        // Index 0, a negative index or an index beyond the screen count falls back to the first
        // screen. For example, index 3 with two screens uses Screens.All[0].
        var targetScreen = screenIndex > 0 && screenIndex < Screens.All.Count
            ? Screens.All[screenIndex]
            : Screens.All[0];

        Position = targetScreen.WorkingArea.Position;
        // Working-area pixels divided by scaling give device-independent units, so 2160 px at
        // scaling 1.5 becomes 1440.
        Height = targetScreen.WorkingArea.Height / targetScreen.Scaling;
        var s = WindowStateManager.Restore(this, GetType().Name);
        // Only a positive saved width is used; otherwise the width defaults to 300.
        Width = s is { Width: > 0 } ? s.Width!.Value : 300;

        Opened += (_, _) => FitToWorkArea();
        Closing += OnClosing;
        Closed += OnClosed;
        AddHandler(KeyDownEvent, OnGlobalKeyDown, RoutingStrategies.Bubble);
    }

    private void FitToWorkArea()
    {
        var screen = Screens.ScreenFromWindow(this) ?? Screens.Primary;
        if (screen is null) return;
        // This subtracts the title bar and border height. For example, a frame of 1040 over a
        // client area of 1000 gives 40, so the height becomes 1440 - 40 = 1400.
        var frameHeightDelta = (FrameSize?.Height ?? Height) - ClientSize.Height;
        Height = screen.WorkingArea.Height / screen.Scaling - frameHeightDelta;
        Position = screen.WorkingArea.Position;
    }

    private static void OnGlobalKeyDown(object? sender, KeyEventArgs e)
    {
        // The modifiers must match exactly, so Ctrl+Shift+F5 does nothing. Keys already handled by
        // a child do not reach this handler.
        if (e.Key == Key.F5 && e.KeyModifiers == KeyModifiers.Control)
        {
            App.OpenApiStatsWindow();
            e.Handled = true;
        }
    }

    public void CloseToConnection()
    {
        // The flag lets OnClosing skip the prompt, and OnClosed then does not exit the app.
        _backToConnection = true;
        Close();
    }
    
    private async void OnClosing(object? sender, WindowClosingEventArgs e)
    {
        if (_exitApp || _backToConnection) return;
        // Cancel must be set before the first await, because the close continues once the handler
        // yields. The second Close passes because _exitApp is set by then.
        e.Cancel = true;

        var confirm = await ConfirmWindow.Show(
            this,
            Loc.T("Main_Close_Title"),
            Loc.T("Main_Close_Body"));

        if (!confirm) return;
        _exitApp = true;
        Close();
    }
    private void OnClosed(object? sender, EventArgs e)
    {
        // Only the width is saved, because the height is always recomputed from the screen.
        WindowStateManager.Save(this, GetType().Name, new WindowSettings { Width = (int)Width });
        
        if (_exitApp) App.Exit();
    }

    public void Show(NotificationType type, string title, string message)
    {
        _manager.Show(new Notification(title, message, NotificationType.Information, TimeSpan.FromSeconds(10)), type, classes: new[] { "Light" });
    }

    public int GetScreenIndex()
    {
        return WindowStateManager.GetScreenIndex(this);
    }
}
