/*
 * Builds the filter drop-down: a flyout opening below its target, whose items come through a
 * binding to the view's filter options, and whose item containers take a shared theme when the
 * view can find one.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Styling;
using GalmeLia.App.Local;
using GalmeLia.App.Managers;
using GalmeLia.App.WindowManagers;
using GalmeLia.App.Windows.MainWindows.FullscreenPanels.SessionExportPanels;
using GalmeLia.App.Windows.MainWindows.FullscreenPanels.WindowExportPanels;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets.Grid;
using GalmeLia.Stock.Sessions;
using GalmeLia.Stock.Utils;
using GalmeLia.Themes;
using GalmeLia.Themes.SharedIcons;
using GalmeLia.Themes.SharedModels;
using Svg.Controls;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets;

public partial class BetfairMarketsView : UserControl, INotificationShow
{
    private MenuFlyout CreateFilterMenuFlyout()
    {
        var flyout = new MenuFlyout
        {
            Placement = PlacementMode.BottomEdgeAlignedLeft,
        };

        // The binding path is resolved against this view's data context at runtime, so entries
        // follow Filter.Options as it changes.
        flyout.Bind(MenuFlyout.ItemsSourceProperty, new Binding("DataContext.Filter.Options") { Source = this });

        // If the theme key is missing or is not a ControlTheme, the items keep their default
        // styling and no error is raised.
        if (this.FindResource("FilterMenuItemTheme") is ControlTheme itemTheme)
        {
            flyout.ItemContainerTheme = itemTheme;
        }

        return flyout;
    }
}
