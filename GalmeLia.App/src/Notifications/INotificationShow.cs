/*
 * Shows the user a notification with a type, a title and a message.
 */
using Avalonia.Controls.Notifications;

namespace GalmeLia.App.Notifications;

public interface INotificationShow
{
	void Show(NotificationType type, string title, string message);
}
