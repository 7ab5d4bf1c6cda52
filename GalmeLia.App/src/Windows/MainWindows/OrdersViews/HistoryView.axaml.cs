/*
 * Hosts the order history list, with data and commands in a view model built from the app's
 * service container. Visual-tree attach and detach are forwarded to that view model. Notifications
 * are passed on to the hosting top-level window. A calendar flyout filters by day, and
 * double-tapping a row opens it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews
{
    public partial class HistoryView : UserControl, INotificationShow, IOrdersSection
    {
        private readonly HistoryViewModel _viewModel;
        private INotificationShow _notification;

        public HistoryView()
        {
            InitializeComponent();

            // In the designer no view model is created, so every later use of _viewModel is
            // null-checked.
            if (Design.IsDesignMode) return;

            // ActivatorUtilities fills constructor parameters from App.Services and passes this
            // control to any parameter its type matches.
            _viewModel = ActivatorUtilities.CreateInstance<HistoryViewModel>(App.Services, this);
            DataContext = _viewModel;
        }

        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);
            // Refreshed on each attach; if the top level is not an INotificationShow, Show does
            // nothing.
            _notification = TopLevel.GetTopLevel(this) as INotificationShow;
            _viewModel?.OnAttached();
        }

        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnDetachedFromVisualTree(e);
            _viewModel?.OnDetached();
        }

        private void OnAllDays(object sender, RoutedEventArgs e)
        {
            DayCalendar.SelectedDate = null;
            DayButton.Flyout?.Hide();
        }

        private void OnDayPicked(object sender, SelectionChangedEventArgs e)
        {
            // Only a picked date closes the flyout; clearing the selection leaves it open.
            if (DayCalendar.SelectedDate.HasValue)
                DayButton.Flyout?.Hide();
        }

        private void OnRunnerDoubleTapped(object sender, TappedEventArgs e)
        {
            if ((sender as Control)?.DataContext is not HistoryRunnerViewModel row) return;
            if (!row.CanOpen) return;
            // Holding Ctrl passes false as the second argument.
            _viewModel.Open(row, !e.KeyModifiers.HasFlag(KeyModifiers.Control));
        }

        public void Show(NotificationType type, string title, string message)
        {
            _notification?.Show(type, title, message);
        }

        public void Reload()
        {
            _viewModel?.ReloadCommand.Execute(null);
        }

        public bool ShowSearch
        {
            get => _viewModel?.ShowSearch ?? false;
            set { if (_viewModel is not null) _viewModel.ShowSearch = value; }
        }
    }
}
