/*
 * Hosts a window that shows up to three notifications at once and remembers which screen it was
 * on. Closing saves the current screen index, and construction reads it back and, for an index
 * above zero, centres the window on that screen.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using GalmeLia.App.Localization;
using GalmeLia.App.Notifications;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews;
using GalmeLia.App.Windows.WindowStates;


namespace GalmeLia.App.Windows.ConnectionWindows;

public partial class ConnectionWindow : Window, INotificationShow
{
    private readonly WindowNotificationManager _manager;
    public ConnectionWindow()
    {
        InitializeComponent();
        _manager = new WindowNotificationManager(this)
        {
            MaxItems = 3
        };

        // The window's class name is the storage key, so each window type keeps its own entry.
        Closing += (_, _) =>
        {
            WindowStateStore.Save(this, GetType().Name,
                new WindowSettings
                {
                    ScreenIndex = WindowStateStore.GetScreenIndex(this)
                });
        };

        var restoredSettings = WindowStateStore.Restore(this, GetType().Name);
        if (restoredSettings != null)
        {
            var screenIndex = restoredSettings.ScreenIndex;
            // Index 0 keeps the default startup placement, so only later screens trigger manual
            // positioning.
            if (screenIndex > 0)
            {
                PositionWindowOnScreen(screenIndex);
            }
        }
    }
    public int GetScreenIndex()
    {
        return WindowStateStore.GetScreenIndex(this);
    }
    private void PositionWindowOnScreen(int index)
    {
        var allScreens = Screens.All.ToList();
        // An index past the current screen list leaves the window where it is; for example, index
        // 2 with two screens.
        if (allScreens.Count <= index)
            return;

        var screen = allScreens[index];

        // Manually position based on the target screen

        WindowStartupLocation = WindowStartupLocation.Manual;
        var scaling = screen.Scaling;
        // Width is scaled to pixels before centring: a 400-wide window at scaling 1.5 on a
        // 1920-pixel working area starting at 0 gives x = (1920 - 600) / 2 = 660.
        var x = screen.WorkingArea.X + (screen.WorkingArea.Width - Width * scaling) / 2;
        var y = screen.WorkingArea.Y + (screen.WorkingArea.Height - Height * scaling) / 2;
        Position = new PixelPoint((int)x, (int)y);
    }
    public void Show(NotificationType type, string title, string message)
    {
        // Each notification closes after ten seconds and carries the Light style class.
        _manager.Show(
            new Notification(title, message, NotificationType.Information, expiration: TimeSpan.FromSeconds(10)),
            type,
            classes: new[] { "Light" });
    }
}
