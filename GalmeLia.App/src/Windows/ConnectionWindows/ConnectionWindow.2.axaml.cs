/*
 * Sets up a connection window that shows themed notifications, at most three at once and ten
 * seconds each, and remembers its screen. Closing saves the current screen index, and construction
 * restores saved settings and centers the window on a saved screen above index zero.
 */
using System;
using System.Linq;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;

using GalmeLia.App.Extensions;
using GalmeLia.App.Managers;

namespace GalmeLia.App.Windows.ConnectionWindows
{
    public partial class ConnectionWindow : Window, INotificationShow
    {
        private readonly WindowNotificationManager _manager;

        public ConnectionWindow()
        {
            InitializeComponent();

            this.UseThemedIcon();

            _manager = new WindowNotificationManager(this) { MaxItems = 3 };

            Closing += (_, _) => WindowStateManager.Save(this, GetType().Name, new WindowSettings { ScreenIndex = GetScreenIndex() });

            var settings = WindowStateManager.Restore(this, GetType().Name);

            // A saved index of zero leaves the default startup placement.
            if (settings != null && settings.ScreenIndex > 0)
            {
                PositionWindowOnScreen(settings.ScreenIndex);
            }
        }

        public int GetScreenIndex() => WindowStateManager.GetScreenIndex(this);

        private void PositionWindowOnScreen(int index)
        {
            var screens = Screens.All.ToList();

            // A saved index outside the current screen list is ignored.
            if (screens.Count <= index) return;

            var screen = screens[index];

            // Manual placement makes the assigned Position take effect.
            WindowStartupLocation = WindowStartupLocation.Manual;

            var scaling = screen.Scaling;

            // Width is scaled to pixels, so a 400-wide window at scaling 1.5 on a 1920-wide area
            // at X=0 lands at (1920-600)/2 = 660.
            var x = screen.WorkingArea.X + (screen.WorkingArea.Width - Width * scaling) / 2;
            var y = screen.WorkingArea.Y + (screen.WorkingArea.Height - Height * scaling) / 2;

            Position = new PixelPoint((int)x, (int)y);
        }

        public void Show(NotificationType type, string title, string message)
        {
            _manager.Show(
                new Notification(
                    title,
                    message,
                    type,
                    TimeSpan.FromSeconds(10),
                    null,
                    null
                ),
                type,
                classes: ["Light"]
            );
        }
    }
}
