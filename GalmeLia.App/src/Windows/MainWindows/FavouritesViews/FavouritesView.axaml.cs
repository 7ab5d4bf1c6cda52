using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Extensions;
using GalmeLia.App.Notifications;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews
{
    /// <summary>
    /// Favourites surface: a tree of saved entries. Double-tap a row to open it.
    /// </summary>
    public partial class FavouritesView : UserControl, INotificationShow
    {
        private readonly FavouritesViewModel _viewModel;
        private INotificationShow _notification;

        public FavouritesView()
        {
            InitializeComponent();

            // BetDex card template goes first so it wins over the generic
            // FavouriteItemViewModel template in the XAML — the first matching template wins.
            FavouritesTree.DataTemplates.Insert(0, BetDexFavourites.BetDexFavouriteRows.Template);

            // In the designer there are no services, so _viewModel stays null. The
            // null-conditional calls in attach and detach depend on that.
            if (Avalonia.Controls.Design.IsDesignMode)
            {
                return;
            }

            // This view is passed as an explicit argument. ActivatorUtilities resolves the other
            // constructor parameters from App.Services.
            _viewModel = ActivatorUtilities.CreateInstance<FavouritesViewModel>(App.Services, this);
            DataContext = _viewModel;
        }

        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);
            // The top level is only reachable once attached, so it is looked up here. Until then,
            // Show does nothing.
            _notification = TopLevel.GetTopLevel(this) as INotificationShow;
            _viewModel?.OnAttached();
        }

        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnDetachedFromVisualTree(e);
            _viewModel?.Detach();
        }

        private void OnRowDoubleTapped(object sender, TappedEventArgs e)
        {
            if (e.OnChrome()) return;
            if (e.TappedNode<FavouriteItemViewModel>() is not { } item) return;
            // Holding Alt opens the row in the market's own window instead of its ladder.
            bool ladder = !e.KeyModifiers.HasFlag(KeyModifiers.Alt);
            _viewModel.Open(item, ladder);
        }

        public void Show(NotificationType type, string title, string message)
            => _notification?.Show(type, title, message);
    }
}
