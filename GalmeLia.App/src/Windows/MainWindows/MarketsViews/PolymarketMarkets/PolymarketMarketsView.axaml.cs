/*
 * Builds the markets panel's whole visual tree in code, and binds every part by path to the
 * DataContext or to the localization source. A five-row grid stacks the top bar, the filter bar, a
 * collapsible search box, a thin busy indicator, and a tree of market nodes with an empty-state
 * message over it. Each drop-down takes its flyout menu from a resource found by key. Each
 * drop-down's icon and caption bind to the selected item of a filter collection. The SearchBox and
 * MarketsTree controls are registered in a name scope that is completed only after the tree is
 * built.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.VisualTree;
using Lucide.Avalonia;
using Avalonia.Markup.Xaml;
using GalmeLia.App.Localization;
using GalmeLia.App.Notifications;
using System;
using System.Collections.Concurrent;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.PolymarketMarkets;

using Dock = Avalonia.Controls.Dock;

public partial class PolymarketMarketsView : UserControl, INotificationShow
{
    private TextBox SearchBox;
    private TreeView MarketsTree;

    /// <summary>
    /// The tree's data template calls this for every node to build its row, and takes each node's
    /// children from node.Items.
    /// </summary>
    private partial Control CreateMarketNodeItem(MarketNode node);

    /// <summary>
    /// Grid rows "40,34,Auto,4,*" hold the top bar (row 0), the filter bar (row 1), the search card
    /// (row 2, which collapses when ShowSearch is false), the 4-pixel progress row (row 3) and the
    /// markets area (row 4, which takes the rest). The tree and the empty text share one Panel, so
    /// the text overlays the tree only while IsEmpty is true. Every Register call has to come
    /// before nameScope.Complete().
    /// </summary>
    private void InitializeComponent()
    {
        // The menus the drop-downs open are resources of the .axaml, loaded before they are looked up.
        AvaloniaXamlLoader.Load(this);
        var nameScope = new NameScope();
        Classes.Add("marketsPanel");

        var root = new Grid
        {
            RowDefinitions = new RowDefinitions("40,34,Auto,4,*")
        };
        Content = root;

        root.Children.Add(CreateTopBar());
        root.Children.Add(CreateFilterBar());

        var searchBorder = CreateCardBorder(2, 30, new Thickness(4, 1, 4, 1));
        searchBorder.Bind(Visual.IsVisibleProperty, new Binding("ShowSearch"));
        SearchBox = new TextBox
        {
            Name = "SearchBox",
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0)
        };
        nameScope.Register("SearchBox", SearchBox);
        SearchBox.Classes.Add("Small");
        SearchBox.Classes.Add("clearButton");
        SearchBox.Bind(TextBox.PlaceholderTextProperty, LocBinding("Search"));
        SearchBox.Bind(TextBox.TextProperty, new Binding("SearchText") { Mode = BindingMode.TwoWay });
        searchBorder.Child = SearchBox;
        root.Children.Add(searchBorder);

        var progressBar = new ProgressBar
        {
            Height = 2,
            MinHeight = 2,
            IsIndeterminate = true
        };
        Grid.SetRow(progressBar, 3);
        progressBar.Classes.Add("Warning");
        progressBar.Bind(Visual.IsVisibleProperty, new Binding("IsLoading"));
        root.Children.Add(progressBar);

        var marketsPanel = new Panel();
        Grid.SetRow(marketsPanel, 4);

        MarketsTree = new TreeView
        {
            Name = "MarketsTree",
            Margin = new Thickness(0, 10, 0, 10)
        };
        nameScope.Register("MarketsTree", MarketsTree);
        MarketsTree.AddHandler(DoubleTappedEvent, OnMarketDoubleTapped, RoutingStrategies.Direct | RoutingStrategies.Bubble);
        ScrollViewer.SetHorizontalScrollBarVisibility(MarketsTree, ScrollBarVisibility.Disabled);
        MarketsTree.Bind(ItemsControl.ItemsSourceProperty, new Binding("Markets"));
        MarketsTree.Resources.Add("TreeViewItemIndent", 12d);
        MarketsTree.DataTemplates.Add(new FuncTreeDataTemplate<MarketNode>(
            (node, _) => CreateMarketNodeItem(node),
            node => node.Items));
        marketsPanel.Children.Add(MarketsTree);

        var emptyText = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        emptyText.Bind(TextBlock.TextProperty, LocBinding("[Markets_Empty]"));
        emptyText.Bind(Visual.IsVisibleProperty, new Binding("IsEmpty"));
        emptyText.Classes.Add("Secondary");
        marketsPanel.Children.Add(emptyText);

        root.Children.Add(marketsPanel);

        NameScope.SetNameScope(this, nameScope);
        nameScope.Complete();
    }

    /// <summary>
    /// The top bar has two equal columns. In each DockPanel the last child added fills the space
    /// left over, so the category and sub-category drop-downs stretch beside the docked button and
    /// dividers.
    /// </summary>
    private Border CreateTopBar()
    {
        var topBorder = CreateCardBorder(0, 40, new Thickness(4, 2, 4, 2));
        var topGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,*") };

        var leftDock = new DockPanel();
        Grid.SetColumn(leftDock, 0);

        var refreshButton = new Button { Padding = new Thickness(4) };
        DockPanel.SetDock(refreshButton, Dock.Left);
        // The "!IsBusy" path negates the value, so the button is disabled while the view model
        // reports busy.
        refreshButton.Bind(InputElement.IsEnabledProperty, new Binding("!IsBusy"));
        refreshButton.Bind(Button.CommandProperty, new Binding("RefreshCommand"));
        refreshButton.Theme = FindStaticResource("IconButton") as ControlTheme;
        refreshButton.Bind(ToolTip.TipProperty, LocBinding("[Common_Reload]"));
        refreshButton.Classes.Add("Tertiary");
        refreshButton.Content = new LucideIcon
        {
            Kind = LucideIconKind.RefreshCw,
            Size = 20,
            StrokeWidth = 1.5
        };
        leftDock.Children.Add(refreshButton);
        leftDock.Children.Add(CreateDivider(Dock.Left));

        var categoryDropDown = CreateFilterDropDown("CategoryMenu", "CategoryFilters", false, out _, out _);
        categoryDropDown.Bind(InputElement.IsEnabledProperty, new Binding("!IsBusy"));
        // The category drop-down is hidden whenever CategoryFilters is null.
        categoryDropDown.Bind(Visual.IsVisibleProperty, new Binding("CategoryFilters") { Converter = ObjectConverters.IsNotNull });
        leftDock.Children.Add(categoryDropDown);
        topGrid.Children.Add(leftDock);

        var rightDock = new DockPanel();
        Grid.SetColumn(rightDock, 1);

        var searchToggle = new ToggleButton
        {
            Padding = new Thickness(4),
            Opacity = 1
        };
        DockPanel.SetDock(searchToggle, Dock.Right);
        searchToggle.Theme = FindStaticResource("IconToggleButton") as ControlTheme;
        // The binding is TwoWay, so toggling the button writes ShowSearch, which also shows or
        // hides the search card in row 2.
        searchToggle.Bind(ToggleButton.IsCheckedProperty, new Binding("ShowSearch") { Mode = BindingMode.TwoWay });
        searchToggle.Bind(ToolTip.TipProperty, LocBinding("Search"));
        searchToggle.Content = new LucideIcon
        {
            Kind = LucideIconKind.Search,
            Size = 20,
            StrokeWidth = 1.5
        };
        rightDock.Children.Add(searchToggle);
        rightDock.Children.Add(CreateDivider(Dock.Right));
        // One divider docks right next to the toggle and another docks left, so both ends of the
        // sub-category drop-down are marked off.
        rightDock.Children.Add(CreateDivider(Dock.Left));

        var subCategoryDropDown = CreateFilterDropDown("SubMenu", "SubFilters", false, out _, out _);
        subCategoryDropDown.Bind(InputElement.IsEnabledProperty, new Binding("!IsBusy"));
        subCategoryDropDown.Bind(Visual.IsVisibleProperty, new Binding("HasSubs"));
        rightDock.Children.Add(subCategoryDropDown);
        topGrid.Children.Add(rightDock);

        topBorder.Child = topGrid;
        return topBorder;
    }

    /// <summary>
    /// The filter bar's inner grid is disabled as a whole while busy. The left half splits 60/40
    /// between sort and page size. The right half holds scope and date in a one-row UniformGrid,
    /// shown only when HasScopes is true.
    /// </summary>
    private Border CreateFilterBar()
    {
        var filterBorder = CreateCardBorder(1, 36, new Thickness(4, 2, 4, 2));
        var filterGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,*") };
        filterGrid.Bind(InputElement.IsEnabledProperty, new Binding("!IsBusy"));

        var sortGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("60*,40*") };
        Grid.SetColumn(sortGrid, 0);

        var sortDropDown = CreateFilterDropDown("SortMenu", "SortFilters", true, out _, out _);
        Grid.SetColumn(sortDropDown, 0);
        sortGrid.Children.Add(sortDropDown);

        var pageDock = new DockPanel();
        Grid.SetColumn(pageDock, 1);
        pageDock.Children.Add(CreateDivider(Dock.Left));
        pageDock.Children.Add(CreateFilterDropDown("PageMenu", "PageFilters", true, out _, out _));
        sortGrid.Children.Add(pageDock);
        filterGrid.Children.Add(sortGrid);

        var scopeGrid = new UniformGrid { Rows = 1 };
        Grid.SetColumn(scopeGrid, 1);
        scopeGrid.Bind(Visual.IsVisibleProperty, new Binding("HasScopes"));

        var scopeDock = new DockPanel();
        scopeDock.Children.Add(CreateDivider(Dock.Left));
        scopeDock.Children.Add(CreateFilterDropDown("ScopeMenu", "ScopeFilters", true, out _, out _));
        scopeGrid.Children.Add(scopeDock);

        var dateDock = new DockPanel();
        dateDock.Bind(Visual.IsVisibleProperty, new Binding("ShowDates"));
        dateDock.Children.Add(CreateDivider(Dock.Left));
        // Only the date drop-down keeps its icon and label, because both get the "live" class
        // while LiveOn is true.
        var dateDropDown = CreateFilterDropDown("DateMenu", "DateFilters", true, out var dateIcon, out var dateLabel);
        dateIcon.Classes.Add("dateIcon");
        dateIcon.BindClass("live", new Binding("LiveOn"), null);
        dateLabel.BindClass("live", new Binding("LiveOn"), null);
        dateDock.Children.Add(dateDropDown);
        scopeGrid.Children.Add(dateDock);
        filterGrid.Children.Add(scopeGrid);

        filterBorder.Child = filterGrid;
        return filterBorder;
    }

    /// <summary>
    /// The negative left and right margins of 4 let the card reach 4 pixels past each side of its
    /// column. The background comes from a resource observable, so it follows changes to the
    /// Card.Background resource.
    /// </summary>
    private Border CreateCardBorder(int row, double height, Thickness padding)
    {
        var border = new Border
        {
            Height = height,
            Padding = padding,
            Theme = FindStaticResource("CardBorder") as ControlTheme,
            CornerRadius = new CornerRadius(0),
            Margin = new Thickness(-4, 0, -4, 0)
        };
        Grid.SetRow(border, row);
        border.Bind(Border.BackgroundProperty, border.GetResourceObservable("Card.Background"));
        return border;
    }

    /// <summary>
    /// The divider is a 1×18 line whose color comes from the SemiColorBorder resource. Its dock
    /// side decides which edge of the DockPanel it sits against.
    /// </summary>
    private static Border CreateDivider(Dock dock)
    {
        var divider = new Border
        {
            Width = 1,
            Height = 18,
            Margin = new Thickness(2, 0, 2, 0)
        };
        DockPanel.SetDock(divider, dock);
        divider.Bind(Border.BackgroundProperty, divider.GetResourceObservable("SemiColorBorder"));
        return divider;
    }

    /// <summary>
    /// The icon and text bind to selectionPath plus ".Icon" and ".Name". For example, "SortFilters"
    /// yields the paths "SortFilters.Icon" and "SortFilters.Name". If no resource matches menuKey,
    /// the "as" cast leaves the Flyout null.
    /// </summary>
    private DropDownButton CreateFilterDropDown(string menuKey, string selectionPath, bool smallFont, out LucideIcon icon, out TextBlock label)
    {
        var dropDown = new DropDownButton
        {
            Padding = new Thickness(8, 0, 0, 0),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            HorizontalContentAlignment = HorizontalAlignment.Left,
            Flyout = FindStaticResource(menuKey) as FlyoutBase
        };
        dropDown.Classes.Add("Tertiary");
        if (smallFont)
            dropDown.Bind(TemplatedControl.FontSizeProperty, dropDown.GetResourceObservable("FontSizeSmall"));
        dropDown.Bind(ThemeProperty, dropDown.GetResourceObservable("BorderlessDropDownButton"));

        icon = new LucideIcon
        {
            Size = 18,
            StrokeWidth = 1.5
        };
        icon.Bind(LucideIcon.KindProperty, new Binding(selectionPath + ".Icon"));
        icon.Bind(LucideIcon.ForegroundProperty, icon.GetResourceObservable("SemiColorWarning"));

        label = new TextBlock
        {
            FontWeight = FontWeight.Normal,
            TextTrimming = TextTrimming.CharacterEllipsis,
            VerticalAlignment = VerticalAlignment.Center
        };
        label.Bind(TextBlock.TextProperty, new Binding(selectionPath + ".Name"));

        dropDown.Content = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 6,
            Children = { icon, label }
        };
        return dropDown;
    }

    /// <summary>
    /// The source is the Loc singleton rather than the DataContext. So "[Markets_Empty]" reads
    /// through an indexer, while "Search" reads a property.
    /// </summary>
    private static Binding LocBinding(string path) => new Binding(path) { Source = Loc.Instance };

    /// <summary>
    /// The lookup searches this control's resources first, then the application's, and returns null
    /// when neither has the key. Callers cast the result with "as", so a missing key gives them
    /// null instead of an exception.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (this.TryFindResource(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.TryFindResource(key, out value))
            return value;
        return null;
    }
}
