/*
 * Builds the main view model from the app's services, relays notifications to the top-level host
 * when that host can show them, and closes the view model when the hosting window closes.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.MainWindows;

public partial class MainView : UserControl, INotificationShow {

	private INotificationShow? _notification;
	private readonly MainViewModel _mainViewModel;

	public MainView() {
		InitializeComponent();
		// The designer has no app services, so the view model stays null here.
		if (Avalonia.Controls.Design.IsDesignMode)
			return;
		_mainViewModel = ActivatorUtilities.CreateInstance<MainViewModel>(App.Services);
		this.DataContext = _mainViewModel;
	}

	protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e) {
		base.OnAttachedToVisualTree(e);
		_notification = TopLevel.GetTopLevel(this) as INotificationShow;
		if(TopLevel.GetTopLevel(this) is Window window) {
			// Removing the handler first keeps repeated attachment from subscribing twice.
			window.Closed -= Window_Closed;
			window.Closed += Window_Closed;
		}
	}

	private void Window_Closed(object? sender, System.EventArgs e) {
		_mainViewModel?.Close();
	}

	public void Show(NotificationType type, string title, string message) {
		// Dropped silently before attachment or when the host cannot show notifications.
		_notification?.Show(type, title, message);
	}
}
