using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Input;
using GalmeLia.App.Notifications;
using Microsoft.Extensions.DependencyInjection;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

// User control hosting the positions screen. Notifications are forwarded to the
// INotificationShow of the top level it is attached to.
public partial class PositionsView : UserControl, INotificationShow, IOrdersSection
{
  private readonly PositionsViewModel _viewModel;
  private INotificationShow? _notification;

  public PositionsView()
  {
    InitializeComponent();

    // In the designer no view model is built and _viewModel stays null, so the members below guard
    // against that case.
    if (Design.IsDesignMode)
      return;

    // This view is passed as an extra constructor argument; the other arguments are resolved from
    // App.Services.
    _viewModel = ActivatorUtilities.CreateInstance<PositionsViewModel>(App.Services, this);
    DataContext = _viewModel;
  }

  protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
  {
    base.OnAttachedToVisualTree(e);
    // This is resolved again on every attach. Until then, or when the top level is not an
    // INotificationShow, Show drops the notification.
    _notification = TopLevel.GetTopLevel(this) as INotificationShow;
    _viewModel?.OnAttached();
  }

  protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
  {
    base.OnDetachedFromVisualTree(e);
    _viewModel?.OnDetached();
  }

  private void OnRunnerDoubleTapped(object? sender, TappedEventArgs e)
  {
    // A plain double-tap follows the market; holding Ctrl opens it without following.
    if (sender is Control { DataContext: PositionRowViewModel row } && row.CanOpen)
      _viewModel.Open(row, follow: !e.KeyModifiers.HasFlag(KeyModifiers.Control));
  }

  public void Show(NotificationType type, string title, string message)
  {
    _notification?.Show(type, title, message);
  }

  public void Reload()
  {
    _viewModel?.ReloadCommand.Execute(null);
  }

  // Visibility of the search row, kept on the view model.
  public bool ShowSearch
  {
    get => _viewModel?.ShowSearch ?? false;
    set
    {
      if (_viewModel != null)
        _viewModel.ShowSearch = value;
    }
  }
}
