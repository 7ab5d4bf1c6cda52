/*
 * Builds the filter dropdown menus for the markets view in code. Each flyout takes its items from
 * a filter's Items collection on the view's DataContext. Each menu item is styled by a theme that
 * binds its header, command, parameter and icon to the item's own properties. CreateFilterFlyout
 * looks the theme up under the key "FilterMenuItemTheme", so it applies only if a theme is
 * registered there.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Styling;
using Lucide.Avalonia;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets
{
    public partial class BetfairMarketsView : global::Avalonia.Controls.UserControl, global::GalmeLia.App.Managers.INotificationShow
    {
        private ControlTheme CreateFilterMenuItemTheme()
        {
            // BasedOn starts from the existing MenuItem theme found in resources, so only these
            // setters override it; if no theme is found, BasedOn is null.
            var theme = new ControlTheme(typeof(MenuItem))
            {
                BasedOn = this.FindResource(typeof(MenuItem)) as ControlTheme
            };
            theme.Setters.Add(new Setter(MenuItem.HeaderProperty, new Binding("Header")));
            theme.Setters.Add(new Setter(MenuItem.CommandProperty, new Binding("Command")));
            theme.Setters.Add(new Setter(MenuItem.CommandParameterProperty, new Binding("CommandParameter")));
            // A FuncTemplate builds a new icon panel for each menu item, because a single Control
            // instance cannot be shown in several items at once.
            theme.Setters.Add(new Setter(MenuItem.IconProperty, new FuncTemplate<Control>(CreateFilterMenuItemIcon)));
            return theme;
        }

        private static Control CreateFilterMenuItemIcon()
        {
            var panel = new Panel();

            var icon = new LucideIcon();
            panel.Children.Add(icon);
            icon.Bind(LucideIcon.KindProperty, new Binding("Icon"));
            icon.SetValue(LucideIcon.SizeProperty, 16d);
            icon.SetValue(LucideIcon.StrokeWidthProperty, 1.5);
            // Both icons show the same Kind, and IsSelected decides which one is visible, so
            // exactly one of them appears at a time.
            icon.Bind(Visual.IsVisibleProperty, new Binding("!IsSelected"));

            var selectedIcon = new LucideIcon();
            panel.Children.Add(selectedIcon);
            selectedIcon.Bind(LucideIcon.KindProperty, new Binding("Icon"));
            selectedIcon.SetValue(LucideIcon.SizeProperty, 16d);
            selectedIcon.SetValue(LucideIcon.StrokeWidthProperty, 1.5);
            // Selected entries draw the icon with the SemiColorWarning resource, and the binding
            // follows that resource if it changes.
            selectedIcon.Bind(LucideIcon.ForegroundProperty, selectedIcon.GetResourceObservable("SemiColorWarning"));
            selectedIcon.Bind(Visual.IsVisibleProperty, new Binding("IsSelected"));

            return panel;
        }

        private MenuFlyout CreateEventTypeFilterFlyout() => CreateFilterFlyout("EventTypeFilter");

        private MenuFlyout CreateCountryFilterFlyout() => CreateFilterFlyout("CountryFilter");

        private MenuFlyout CreateMarketTypeFilterFlyout() => CreateFilterFlyout("MarketTypeFilter");

        private MenuFlyout CreateVenueFilterFlyout() => CreateFilterFlyout("VenueFilter");

        private MenuFlyout CreateTimeFilterFlyout() => CreateFilterFlyout("TimeFilter");

        private MenuFlyout CreateFilterFlyout(string filterPath)
        {
            var flyout = new MenuFlyout
            {
                Placement = PlacementMode.BottomEdgeAlignedLeft
            };
            // The binding's source is the view itself, so the path reaches its DataContext. For
            // example, "CountryFilter" becomes DataContext.CountryFilter.Items.
            flyout.Bind(MenuFlyout.ItemsSourceProperty, new Binding("DataContext." + filterPath + ".Items") { Source = this });
            flyout.ItemContainerTheme = this.FindResource("FilterMenuItemTheme") as ControlTheme;
            return flyout;
        }
    }
}
