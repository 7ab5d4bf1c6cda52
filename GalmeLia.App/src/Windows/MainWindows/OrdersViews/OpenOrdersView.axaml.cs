using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Input;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// Orders → Open orders: the resting orders, each with a cancel button; a double-tap opens the market.
/// </summary>
public partial class OpenOrdersView : UserControl, INotificationShow, IOrdersSection
{
  private readonly OpenOrdersViewModel? _viewModel;
  private INotificationShow? _notification;

  public OpenOrdersView()
  {
    InitializeComponent();
    // The designer has no App.Services, so no view model or data context is made.
    if (Design.IsDesignMode)
      return;
    // The view is passed as an extra argument, which ActivatorUtilities gives to a constructor
    // parameter it fits. The rest come from App.Services.
    _viewModel = ActivatorUtilities.CreateInstance<OpenOrdersViewModel>(App.Services, this);
    DataContext = _viewModel;
  }

  protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
  {
    base.OnAttachedToVisualTree(e);
    // Read on each attach, as the window is known only then. Before that, Show does nothing.
    _notification = TopLevel.GetTopLevel(this) as INotificationShow;
    // Each attach is paired with OnDetached on detach.
    _viewModel?.OnAttached();
  }

  protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
  {
    base.OnDetachedFromVisualTree(e);
    _viewModel?.OnDetached();
  }

  private void OnRowDoubleTapped(object? sender, TappedEventArgs e)
  {
    // Holding Ctrl opens the market without the ladder.
    if (sender is Control { DataContext: OpenOrderRowViewModel row })
      _viewModel?.Open(row, ladder: !e.KeyModifiers.HasFlag(KeyModifiers.Control));
  }

  public void Show(NotificationType type, string title, string message) => _notification?.Show(type, title, message);

  /// <summary>
  /// Reload and ShowSearch do nothing in design mode, with no view model.
  /// </summary>
  public void Reload() => _viewModel?.ReloadCommand.Execute(null);

  public bool ShowSearch
  {
    get => _viewModel?.ShowSearch ?? false;
    set { if (_viewModel is not null) _viewModel.ShowSearch = value; }
  }
}
