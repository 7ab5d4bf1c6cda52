/*
 * Creates its view model from the app's service container and relays notifications to the hosting
 * top-level window.
 */
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews;

public partial class ConnectionView : UserControl, INotificationShow
{
    private INotificationShow? _notification;

    public ConnectionView()
    {
        InitializeComponent();

        DataContext = ActivatorUtilities.CreateInstance<ConnectionViewModel>(App.Services);
    }

    protected override void OnAttachedToVisualTree(Avalonia.VisualTreeAttachmentEventArgs e)
    {
        base.OnAttachedToVisualTree(e);
        // The top level is only known after attachment, and this stays null if it does not
        // implement INotificationShow.
        _notification = TopLevel.GetTopLevel(this) as INotificationShow;
    }

    public void Show(NotificationType type, string title, string message)
    {
        // Calls made before attachment, or with no capable top level, are dropped.
        _notification?.Show(type, title, message);
    }
}
