/*
 * Declares a single method that takes a notification type, a title and a message.
 */
using Avalonia.Controls.Notifications;

namespace GalmeLia.App.Managers {

    // Anything that shows notifications.
    public interface INotificationShow {
        void Show(NotificationType type, string title, string message);
    }
}
