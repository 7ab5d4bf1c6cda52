/*
 * Avalonia user control that creates its view model through dependency injection, handing itself
 * over as the notification target, and relays notifications to its top-level window.
 */
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews
{
    public partial class PolymarketView : UserControl, INotificationShow
    {
        private INotificationShow? _notification;

        public PolymarketView()
        {
            this.InitializeComponent();
            
            // This control is passed as an extra constructor argument, which the view model can
            // receive as its INotificationShow.
            DataContext = ActivatorUtilities.CreateInstance<PolymarketViewModel>(
                App.Services,
                this);
        }

        protected override void OnAttachedToVisualTree(Avalonia.VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);
            // The top level is only reachable once attached, and becomes null if it does not
            // implement INotificationShow.
            _notification = TopLevel.GetTopLevel(this) as INotificationShow;
        }

        public void Show(NotificationType type, string title,
            string message)
        {
            // Calls made before attachment, or without a notifying top level, are silently
            // dropped.
            _notification?.Show(type, title, message);
        }
    }
}
