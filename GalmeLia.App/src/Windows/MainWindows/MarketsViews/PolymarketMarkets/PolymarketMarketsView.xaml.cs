/*
 * Builds in code the header row for each node of the markets tree. The row is a DockPanel whose
 * children all bind to the row item's properties, so the same layout works for every item, and
 * visibility bindings choose which pieces appear. Left-docked labels and icons are added first,
 * then right-docked count and volume texts, then the name and group heading, which dock left by
 * default and take the space that is left. Font sizes and colours come from resource observables,
 * so they follow theme changes.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Lucide.Avalonia;
using GalmeLia.App.Localization;
using GalmeLia.App.Notifications;
using SvgImage = Avalonia.Svg.Skia.Svg;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.PolymarketMarkets;

using Dock = Avalonia.Controls.Dock;

public partial class PolymarketMarketsView : UserControl, INotificationShow
{
    /// <summary>
    /// Each call returns a new, independent panel. The only value fixed when it is built is the
    /// state-dot converter, found once by resource lookup.
    /// </summary>
    private Control BuildNodeHeader()
    {
        // With LastChildFill off, the last child (the group heading) keeps its own width instead
        // of stretching across the remaining space.
        var panel = new DockPanel { LastChildFill = false };
        // Registering for both Direct and Bubble makes the handler run whether the request starts
        // on the panel itself or on any child inside it.
        panel.AddHandler(ContextRequestedEvent, OnRowContextRequested, RoutingStrategies.Direct | RoutingStrategies.Bubble);

        // Row context menu with a single action supplied by the row.
        var menuItem = new MenuItem
        {
            Icon = new LucideIcon { Kind = LucideIconKind.Trash2, Size = 14, StrokeWidth = 2 }
        };
        // The header text and the command both come from the row item, so each row decides what
        // its single menu action says and does.
        menuItem.Bind(MenuItem.HeaderProperty, new Binding("FavouriteAction"));
        menuItem.Bind(MenuItem.CommandProperty, new Binding("ToggleFavouriteCommand"));
        var contextMenu = new ContextMenu();
        contextMenu.Items.Add(menuItem);
        panel.ContextMenu = contextMenu;

        // Time label, plain.
        var timeText = new TextBlock
        {
            TextAlignment = TextAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        // DockPanel lays out children in the order they are added, so the left-docked pieces run
        // left to right in the order of this method.
        DockPanel.SetDock(timeText, Dock.Left);
        timeText.Bind(TextBlock.TextProperty, new Binding("Detail"));
        // This label and the highlighted one below share their text and tooltip. They differ only
        // in the flag that shows them (HasTime or HasLiveTime) and in colour.
        timeText.Bind(IsVisibleProperty, new Binding("HasTime"));
        timeText.Bind(ToolTip.TipProperty, new Binding("StartText"));
        timeText.Classes.Add("Secondary");
        // Binding to the resource observable, rather than reading the value once, keeps the size
        // in step when the resource changes.
        UseResource(timeText, TextBlock.FontSizeProperty, "FontSizeSmall");
        panel.Children.Add(timeText);

        // Same time label, highlighted.
        var highlightedTimeText = new TextBlock
        {
            TextAlignment = TextAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(highlightedTimeText, Dock.Left);
        highlightedTimeText.Bind(TextBlock.TextProperty, new Binding("Detail"));
        highlightedTimeText.Bind(IsVisibleProperty, new Binding("HasLiveTime"));
        highlightedTimeText.Bind(ToolTip.TipProperty, new Binding("StartText"));
        // The green foreground is the only styling that sets this label apart from the plain one.
        UseResource(highlightedTimeText, TextBlock.ForegroundProperty, "Ladder.GreenPos");
        UseResource(highlightedTimeText, TextBlock.FontSizeProperty, "FontSizeSmall");
        panel.Children.Add(highlightedTimeText);

        var icon = new LucideIcon
        {
            Size = 15,
            StrokeWidth = 2,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 4, 0)
        };
        DockPanel.SetDock(icon, Dock.Left);
        icon.Bind(LucideIcon.KindProperty, new Binding("Icon"));
        // Hidden controls take no layout space, so an item with ShowIcon false loses both the 15px
        // icon and its 4px margin.
        icon.Bind(IsVisibleProperty, new Binding("ShowIcon"));
        panel.Children.Add(icon);

        var image = new Image
        {
            Width = 16,
            Height = 16,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(image, Dock.Left);
        image.Bind(Image.SourceProperty, new Binding("Logo"));
        // IsNotNull hides the image when Logo is null, so an item without a logo leaves no empty
        // 16px gap.
        image.Bind(IsVisibleProperty, new Binding("Logo") { Converter = ObjectConverters.IsNotNull });
        panel.Children.Add(image);

        // The base Uri is the app's own resource root, so the bound IconPath can be resolved as a
        // packaged asset.
        var svgIcon = new SvgImage(new Uri("avares://GalmeLia.App/"))
        {
            Width = 16,
            Height = 16,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 4, 0)
        };
        DockPanel.SetDock(svgIcon, Dock.Left);
        svgIcon.Bind(SvgImage.PathProperty, new Binding("IconPath"));
        svgIcon.Bind(IsVisibleProperty, new Binding("ShowArt"));
        panel.Children.Add(svgIcon);

        // The globe and folder icons have fixed asset paths. Only their visibility depends on the
        // item.
        var globeIcon = new SvgImage(new Uri("avares://GalmeLia.App/"))
        {
            Path = "avares://GalmeLia.App/Assets/Images/globe.svg",
            Width = 15,
            Height = 15,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(globeIcon, Dock.Left);
        globeIcon.Bind(IsVisibleProperty, new Binding("ShowGlobe"));
        panel.Children.Add(globeIcon);

        var folderIcon = new SvgImage(new Uri("avares://GalmeLia.App/"))
        {
            Path = "avares://GalmeLia.App/Assets/Images/folder.svg",
            Width = 15,
            Height = 15,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(folderIcon, Dock.Left);
        folderIcon.Bind(IsVisibleProperty, new Binding("ShowFolder"));
        panel.Children.Add(folderIcon);

        var flagIcon = new SvgImage(new Uri("avares://GalmeLia.App/"))
        {
            Width = 18,
            Height = 13,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 5, 0)
        };
        DockPanel.SetDock(flagIcon, Dock.Left);
        flagIcon.Bind(SvgImage.PathProperty, new Binding("FlagPath"));
        // Both the path and the visibility bind to FlagPath, so a null path hides the flag instead
        // of showing an empty 18x13 box.
        flagIcon.Bind(IsVisibleProperty, new Binding("FlagPath") { Converter = ObjectConverters.IsNotNull });
        panel.Children.Add(flagIcon);

        // State dot, coloured from the whole row item.
        var stateDot = new Ellipse
        {
            Width = 6,
            Height = 6,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(2, 0, 7, 0)
        };
        DockPanel.SetDock(stateDot, Dock.Left);
        // A binding with no path passes the whole row item to the converter, so the colour can
        // depend on more than one of its properties.
        stateDot.Bind(Shape.FillProperty, new Binding { Converter = this.FindResource("MarketStateBrush") as IValueConverter });
        // The dot appears only when State is non-null.
        stateDot.Bind(IsVisibleProperty, new Binding("State") { Converter = ObjectConverters.IsNotNull });
        panel.Children.Add(stateDot);

        // The fixed width of 28 and right alignment line the counts up in a column across rows.
        var countText = new TextBlock
        {
            Width = 28,
            TextAlignment = TextAlignment.Right,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(6, 0, 4, 0)
        };
        // The right-docked pieces stack inward from the right edge: the count, added first, sits
        // at the far right, and the volume sits to its left.
        DockPanel.SetDock(countText, Dock.Right);
        countText.Bind(TextBlock.TextProperty, new Binding("CountText"));
        countText.Bind(IsVisibleProperty, new Binding("CountText") { Converter = ObjectConverters.IsNotNull });
        countText.Classes.Add("Secondary");
        UseResource(countText, TextBlock.FontSizeProperty, "FontSizeSmall");
        panel.Children.Add(countText);

        var volumeText = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(6, 0, 4, 0)
        };
        DockPanel.SetDock(volumeText, Dock.Right);
        volumeText.Bind(TextBlock.TextProperty, new Binding("VolumeText"));
        volumeText.Bind(IsVisibleProperty, new Binding("VolumeText") { Converter = ObjectConverters.IsNotNull });
        // The tooltip uses the localizer's indexer with the key "Volume", taking Loc.Instance as
        // its source instead of the row item.
        volumeText.Bind(ToolTip.TipProperty, new Binding("[Volume]") { Source = Loc.Instance });
        volumeText.Classes.Add("Secondary");
        UseResource(volumeText, TextBlock.FontSizeProperty, "FontSizeSmall");
        panel.Children.Add(volumeText);

        // Item name.
        var nameText = new TextBlock
        {
            TextWrapping = TextWrapping.NoWrap,
            TextTrimming = TextTrimming.CharacterEllipsis,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(2, 0, 2, 0)
        };
        // With no dock set, the name docks left after all the left-docked icons. Its ellipsis
        // trimming applies only when the space left over is narrower than the text.
        nameText.Bind(TextBlock.TextProperty, new Binding("DisplayName"));
        nameText.Bind(ToolTip.TipProperty, new Binding("Tip"));
        // The "!" negation is the inverse of the heading's IsGroup binding, so exactly one of the
        // name and the heading is visible for any item.
        nameText.Bind(IsVisibleProperty, new Binding("!IsGroup"));
        // The "type" style class is applied to the name only while IsType is true.
        nameText.BindClass("type", new Binding("IsType"), null);
        UseResource(nameText, TextBlock.FontSizeProperty, "FontSizeSmall");
        panel.Children.Add(nameText);

        // Group heading.
        var headerText = new TextBlock
        {
            TextWrapping = TextWrapping.NoWrap,
            TextTrimming = TextTrimming.CharacterEllipsis,
            FontWeight = FontWeight.Bold,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(2, 6, 0, 2)
        };
        // The heading shows the same DisplayName as the name text but in bold, with a smaller font
        // and extra top margin to set groups apart.
        headerText.Bind(TextBlock.TextProperty, new Binding("DisplayName"));
        headerText.Bind(IsVisibleProperty, new Binding("IsGroup"));
        headerText.Classes.Add("Secondary");
        UseResource(headerText, TextBlock.FontSizeProperty, "FontSizeMini");
        panel.Children.Add(headerText);

        return panel;

        // A local helper shared by every resource-backed property above. It binds to the named
        // resource's observable, so updates to the resource reach the element.
        static void UseResource(StyledElement element, AvaloniaProperty property, string key)
            => element.Bind(property, element.GetResourceObservable(key));
    }
}
