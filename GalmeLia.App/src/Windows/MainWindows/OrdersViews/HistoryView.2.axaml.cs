/*
 * Builds the completed-events view entirely in code as a four-row grid: a header with a day
 * picker, a depth picker and a profit/loss total, then a filter box, a thin loading bar, and a
 * scrolling event list with an empty-state message. Almost every displayed value comes from
 * bindings on the inherited DataContext (SelectedDay, DayText, SelectedDepth, IsProfit,
 * TotalProfitLoss, IsFilterVisible, Filter, IsLoading, Events, IsEmpty). Labels and tooltips bind
 * to Loc.Instance, and colours and sizes bind to theme resources looked up dynamically. Named
 * controls go into a fresh NameScope that is attached and completed only after the whole tree
 * exists. Notifications are passed on to the DataContext when it can show them.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.VisualTree;
using Lucide.Avalonia;
using GalmeLia.App.Localization;
using GalmeLia.App.Notifications;
using GalmeLia.App.Orders;
using GalmeLia.App.Orders.Views;
using GalmeLia.Net.NodeFeatures.Json;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// Completed events view.
/// </summary>
public partial class HistoryView : UserControl, INotificationShow, IOrdersSection
{
    #region Fields
    /// <summary>
    /// Day selection button.
    /// </summary>
    DropDownButton DayButton;

    /// <summary>
    /// Day selection calendar.
    /// </summary>
    Calendar DayCalendar;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor.
    /// </summary>
    public HistoryView()
    {
        // The constructor sets no DataContext, so the path bindings built here stay empty until
        // one is assigned or inherited from a parent.
        InitializeLayout();
    }
    #endregion

    #region Layout
    /// <summary>
    /// Builds the view content.
    /// </summary>
    void InitializeLayout()
    {
        // Each named control is registered in this scope while the tree is built; the scope is
        // attached to the view only at the end of this method.
        var nameScope = new NameScope();

        // Both resources must be in the view's dictionary before the depth button reads
        // "DepthMenu" from it further down; Add rejects a key that already exists, so this must
        // run only once per instance.
        Resources.Add("DepthMenuItemTheme", CreateDepthMenuItemTheme());
        Resources.Add("DepthMenu", CreateDepthMenu());

        // Rows: 34 px header, an Auto filter row that collapses when the filter is hidden, a 4 px
        // strip for the progress bar, and the event list filling the rest.
        var root = new Grid { RowDefinitions = new RowDefinitions("34,Auto,4,*") };
        Content = root;

        // Header
        var header = new Border
        {
            Height = 36,
            Padding = new Thickness(4, 2, 4, 2),
            Theme = Application.Current?.FindResource("CardBorder") as ControlTheme,
            CornerRadius = new CornerRadius(0),
            Margin = new Thickness(-4, 0, -4, 0),
        };
        Grid.SetRow(header, 0);
        // Bound to a dynamic resource rather than set once, so the background follows theme
        // changes.
        BindResource(header, Border.BackgroundProperty, "Card.Background");
        root.Children.Add(header);

        var headerGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,*") };
        header.Child = headerGrid;

        // The left half of the header is split 60/40 between the day picker and the depth picker.
        var selectorsGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("60*,40*") };
        Grid.SetColumn(selectorsGrid, 0);
        headerGrid.Children.Add(selectorsGrid);

        // Day selection
        DayButton = new DropDownButton
        {
            Name = "DayButton",
            Padding = new Thickness(8, 0, 0, 0),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            HorizontalContentAlignment = HorizontalAlignment.Left,
        };
        // Registering the name lets the control be found by name once the scope is attached to the
        // view.
        nameScope.Register("DayButton", DayButton);
        Grid.SetColumn(DayButton, 0);
        DayButton.Classes.Add("Tertiary");
        BindResource(DayButton, TemplatedControl.FontSizeProperty, "FontSizeSmall");
        DayButton.Bind(ToolTip.TipProperty, LocBinding("DayTip"));
        BindResource(DayButton, StyledElement.ThemeProperty, "BorderlessDropDownButton");
        selectorsGrid.Children.Add(DayButton);

        var dayPanel = new StackPanel { Spacing = 4 };

        var allDaysButton = new Button
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            HorizontalContentAlignment = HorizontalAlignment.Left,
        };
        allDaysButton.Classes.Add("Small");
        allDaysButton.Classes.Add("Tertiary");
        allDaysButton.Click += OnAllDays;
        dayPanel.Children.Add(allDaysButton);

        var allDaysContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
        allDaysButton.Content = allDaysContent;
        allDaysContent.Children.Add(new LucideIcon { Kind = (LucideIconKind)274, Size = 16, StrokeWidth = 1.5 });
        var allDaysText = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        allDaysText.Bind(TextBlock.TextProperty, LocBinding("AllDays"));
        allDaysContent.Children.Add(allDaysText);

        DayCalendar = new Calendar { Name = "DayCalendar" };
        nameScope.Register("DayCalendar", DayCalendar);
        // Two-way, so a date picked on the calendar is written to SelectedDay and a change in the
        // model moves the calendar.
        DayCalendar.Bind(Calendar.SelectedDateProperty, new Binding("SelectedDay") { Mode = BindingMode.TwoWay });
        // Besides the binding, OnDayPicked is also called whenever the calendar's selection
        // changes.
        DayCalendar.SelectedDatesChanged += OnDayPicked;
        dayPanel.Children.Add(DayCalendar);

        // The flyout holds both the all-days button and the calendar, so either choice is made
        // from the same popup.
        DayButton.Flyout = new Flyout
        {
            Placement = PlacementMode.BottomEdgeAlignedLeft,
            Content = dayPanel,
        };

        var dayContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
        DayButton.Content = dayContent;
        var dayIcon = new LucideIcon { Kind = (LucideIconKind)279, Size = 18, StrokeWidth = 1.5 };
        BindResource(dayIcon, LucideIcon.ForegroundProperty, "SemiColorWarning");
        dayContent.Children.Add(dayIcon);
        var dayText = new TextBlock
        {
            FontWeight = FontWeight.Normal,
            TextTrimming = TextTrimming.CharacterEllipsis,
            VerticalAlignment = VerticalAlignment.Center,
        };
        // DayText comes from the DataContext, not from the localization source, so the model
        // formats the chosen day.
        dayText.Bind(TextBlock.TextProperty, new Binding("DayText"));
        dayContent.Children.Add(dayText);

        // Depth selection
        var depthDock = new DockPanel();
        Grid.SetColumn(depthDock, 1);
        selectorsGrid.Children.Add(depthDock);

        var separator = new Border
        {
            Width = 1,
            Height = 18,
            Margin = new Thickness(2, 0, 2, 0),
        };
        DockPanel.SetDock(separator, Dock.Left);
        BindResource(separator, Border.BackgroundProperty, "SemiColorBorder");
        depthDock.Children.Add(separator);

        var depthButton = new DropDownButton
        {
            Padding = new Thickness(8, 0, 0, 0),
            HorizontalAlignment = HorizontalAlignment.Stretch,
            HorizontalContentAlignment = HorizontalAlignment.Left,
        };
        depthButton.Classes.Add("Tertiary");
        BindResource(depthButton, TemplatedControl.FontSizeProperty, "FontSizeSmall");
        depthButton.Bind(ToolTip.TipProperty, LocBinding("DepthTip"));
        // This reads the menu added at the top of the method; if that resource is not a
        // FlyoutBase, the cast yields null and the button gets no flyout.
        depthButton.Flyout = Resources["DepthMenu"] as FlyoutBase;
        BindResource(depthButton, StyledElement.ThemeProperty, "BorderlessDropDownButton");
        depthDock.Children.Add(depthButton);

        var depthContent = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
        depthButton.Content = depthContent;
        var depthIcon = new LucideIcon { Size = 18, StrokeWidth = 1.5 };
        // Both the icon and the label follow SelectedDepth, so replacing that object updates the
        // button without further code.
        depthIcon.Bind(LucideIcon.KindProperty, new Binding("SelectedDepth.Icon"));
        BindResource(depthIcon, LucideIcon.ForegroundProperty, "SemiColorWarning");
        depthContent.Children.Add(depthIcon);
        var depthText = new TextBlock
        {
            FontWeight = FontWeight.Normal,
            TextTrimming = TextTrimming.CharacterEllipsis,
            VerticalAlignment = VerticalAlignment.Center,
        };
        depthText.Bind(TextBlock.TextProperty, new Binding("SelectedDepth.Name"));
        depthContent.Children.Add(depthText);

        // Totals
        var totalsGrid = new Grid
        {
            ColumnSpacing = 2,
            ColumnDefinitions = new ColumnDefinitions("*,*,*,*"),
        };
        Grid.SetColumn(totalsGrid, 1);
        headerGrid.Children.Add(totalsGrid);

        var totalLabel = new TextBlock
        {
            Margin = new Thickness(0, 0, 2, 0),
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Right,
            Opacity = 0.6,
        };
        Grid.SetColumn(totalLabel, 2);
        totalLabel.Bind(TextBlock.TextProperty, LocBinding("ProfitLoss"));
        BindResource(totalLabel, TextBlock.FontSizeProperty, "FontSizeSmall");
        totalsGrid.Children.Add(totalLabel);

        var totalBox = new TextBox
        {
            IsReadOnly = true,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalContentAlignment = VerticalAlignment.Center,
            HorizontalContentAlignment = HorizontalAlignment.Right,
        };
        Grid.SetColumn(totalBox, 3);
        totalBox.Classes.Add("total");
        totalBox.Classes.Add("pnl");
        // The "up" class is turned on while IsProfit is true, so styles that target "total", "pnl"
        // and "up" can colour gains differently from losses; no converter is passed.
        totalBox.BindClass("up", new Binding("IsProfit"), null!);
        // The total is shown in a read-only TextBox rather than a TextBlock, so the value can
        // still be selected and copied.
        totalBox.Bind(TextBox.TextProperty, new Binding("TotalProfitLoss"));
        BindResource(totalBox, TemplatedControl.FontSizeProperty, "FontSizeSmall");
        totalsGrid.Children.Add(totalBox);

        // Filter
        var filterBorder = new Border
        {
            Height = 30,
            Padding = new Thickness(4, 1, 4, 1),
            Theme = Application.Current?.FindResource("CardBorder") as ControlTheme,
            CornerRadius = new CornerRadius(0),
            Margin = new Thickness(-4, 0, -4, 0),
        };
        Grid.SetRow(filterBorder, 1);
        BindResource(filterBorder, Border.BackgroundProperty, "Card.Background");
        // When IsFilterVisible is false, the border is hidden and the Auto row shrinks to zero
        // height, so the list moves up.
        filterBorder.Bind(Visual.IsVisibleProperty, new Binding("IsFilterVisible"));
        root.Children.Add(filterBorder);

        var filterBox = new TextBox
        {
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0),
        };
        filterBox.Classes.Add("Small");
        filterBox.Classes.Add("clearButton");
        filterBox.Bind(TextBox.PlaceholderTextProperty, LocBinding("Search"));
        // Two-way, so each edit is written to Filter, and clearing the box through its clear
        // button also resets Filter.
        filterBox.Bind(TextBox.TextProperty, new Binding("Filter") { Mode = BindingMode.TwoWay });
        filterBorder.Child = filterBox;

        // Loading indicator
        var progress = new ProgressBar
        {
            Height = 2,
            MinHeight = 2,
            IsIndeterminate = true,
        };
        Grid.SetRow(progress, 2);
        progress.Classes.Add("Warning");
        // The indeterminate bar only shows while IsLoading is true; when it is hidden the 4 px row
        // stays empty as a gap.
        progress.Bind(Visual.IsVisibleProperty, new Binding("IsLoading"));
        root.Children.Add(progress);

        // Events
        var eventsPanel = new Panel();
        Grid.SetRow(eventsPanel, 3);
        root.Children.Add(eventsPanel);

        var scroll = new ScrollViewer
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
        };
        eventsPanel.Children.Add(scroll);

        // The items panel comes from CreateEventsPanel, and the item template ignores its
        // arguments and builds a fresh CreateEventItem for each HistoryEventViewModel; that item
        // then binds to the event through its own DataContext.
        var events = new ItemsControl
        {
            Margin = new Thickness(8, 6, 8, 6),
            ItemsPanel = new FuncTemplate<Panel?>(CreateEventsPanel),
            ItemTemplate = new FuncDataTemplate<HistoryEventViewModel>((_, _) => CreateEventItem()),
        };
        events.Bind(ItemsControl.ItemsSourceProperty, new Binding("Events"));
        scroll.Content = events;

        var emptyText = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };
        emptyText.Bind(TextBlock.TextProperty, LocBinding("NoEvents"));
        emptyText.Bind(Visual.IsVisibleProperty, new Binding("IsEmpty"));
        emptyText.Classes.Add("Secondary");
        eventsPanel.Children.Add(emptyText);

        // The scope is attached and completed only after every Register call above, so lookups
        // made through it find both named controls.
        NameScope.SetNameScope(this, nameScope);
        nameScope.Complete();
    }

    /// <summary>
    /// Binds a property to a dynamic resource.
    /// </summary>
    /// <param name="target">Target element.</param>
    /// <param name="property">Property.</param>
    /// <param name="key">Resource key.</param>
    static void BindResource(StyledElement target, AvaloniaProperty property, string key)
    {
        // GetResourceObservable resolves the key from the target's position in the tree and pushes
        // a new value whenever that lookup changes, for example when the element is attached or
        // the theme switches.
        target.Bind(property, target.GetResourceObservable(key));
    }

    /// <summary>
    /// Binding to a localized text.
    /// </summary>
    /// <param name="path">Text name.</param>
    /// <returns>Binding.</returns>
    static Binding LocBinding(string path)
    {
        // Setting Source to Loc.Instance makes the path a property of the localization object,
        // ignoring the DataContext, so the text follows language changes that object reports.
        return new Binding(path) { Source = Loc.Instance };
    }
    #endregion

    #region Notifications.INotificationShow
    /// <summary>
    /// Show notification.
    /// </summary>
    /// <param name="message">Message.</param>
    public void ShowNotification(NotificationDescription message)
    {
        // A null DataContext or one that cannot show notifications fails the pattern match, and
        // the message is silently dropped.
        if (DataContext is INotificationShow notification)
        {
            notification.ShowNotification(message);
        }
    }
    #endregion
}
