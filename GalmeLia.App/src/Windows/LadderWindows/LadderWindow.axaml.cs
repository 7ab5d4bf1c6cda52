/*
 * Hosts an event's market ladders in a dock layout, with one market panel for each view-model tab
 * next to optional chart and board panels. When the window opens, it creates the event view model
 * with tab and chart factories, builds the layout, subscribes to view-model and dock events, then
 * opens the first market and any queued by AddMarket. Tab collection changes add and remove
 * panels, while dock activation and closing feed back into selection and tab closing, so tabs and
 * panels stay mirrored. Width is the stored per-column ladder width times the selected tab's
 * column count, plus the chart width, capped to the screen's working area.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Dock.Model.Core;
using Dock.Model.Core.Events;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Settings;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.LadderWindows.Layout;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;

namespace GalmeLia.App.Windows.LadderWindows;

/// <summary>
/// Event ladder window.  Each market tab gets its own dock panel, next to the
/// optional chart and board panels; the width follows the runner columns of
/// the selected tab (1-4 columns).
/// </summary>
public partial class LadderWindow : Window, Notifications.INotificationShow
{
private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
const double DefaultChartWidth = 640;

    readonly StockMarket _market;
    readonly StockLadder _ladder;
    /// <summary>
    /// Markets added before the window is ready wait here; OnOpened opens them in order after the
    /// first market and then clears the list.
    /// </summary>
    readonly List<(StockMarket Market, StockLadder Ladder)> _pending = new();
    WindowNotificationManager _manager;
    EventLadderViewModel _viewModel;
    ISettingManager _settings;
    LadderFactory _factory;
    /// <summary>
    /// Set only after the layout is built and handlers are attached; OnClosed, Pick and AddMarket
    /// check it.
    /// </summary>
    bool _ready;
    LadderViewModel _tracked;
    /// <summary>
    /// Column count used by FullWidth and RememberSize, kept within 1..MaxColumns by every
    /// assignment.
    /// </summary>
    int _columns = 1;
    /// <summary>
    /// Until true, column changes on the tracked tab are ignored while its columns fill up toward
    /// _filling.
    /// </summary>
    bool _settled;
    int _filling = 1;
    /// <summary>
    /// Last applied chart and board states, so ApplyChart and ApplyBoard act only on real changes.
    /// </summary>
    bool _chartOpen;
    bool _boardOpen;

    /// <summary>
    /// Market panels mirror the ladder tabs -- one dock panel for each.
    /// </summary>
    readonly List<LadderMarketPanel> _panels = new();

    public LadderWindow()
    {
        InitializeComponent();

        if (Avalonia.Controls.Design.IsDesignMode)
            Avalonia.Controls.Design.SetDataContext(this, new EventLadderViewModel());
    }

    /// <summary>
    /// <paramref name="market"/> is the market the window opens on;
    /// <paramref name="ladder"/> seeds the first tab from an already built ladder.
    /// </summary>
    public LadderWindow(StockMarket market, StockLadder ladder = null)
    {
        InitializeComponent();
        _market = market;
        _ladder = ladder;

        // The dock layout is built once the window is open.
        Opened += OnOpened;
        Closed += OnClosed;
    }

    async void OnOpened(object sender, EventArgs e)
    {
        // The parameterless constructor leaves _market null, so nothing is built for it.
        if (_market == null) return;
        Log.Info($"[LW][OnOpened] {_market.Id} start");

        _manager = new WindowNotificationManager(this) { MaxItems = 3 };
        _settings = App.Services.GetRequiredService<ISettingManager>();

        _viewModel = new EventLadderViewModel(_market, CreateTab, CreateChart);
        DataContext = _viewModel;
        // First estimate from the runner count, e.g. 2 runners give 2 columns; the tracked tab's
        // Columns refine it later.
        _columns = Math.Clamp(_market.Runners.Count, 1, LadderViewModel.MaxColumns);

        _chartOpen = _settings.Settings.Window.LadderChart;
        _viewModel.ChartShown = _chartOpen;

        _boardOpen = _settings.Settings.Window.LadderBoard;
        _viewModel.BoardShown = _boardOpen;

        _factory = new LadderFactory(_viewModel);
        // Set before BuildLayout because ChartShare divides the default chart width by the current
        // Width.
        Width = FullWidth();

        _factory.ActiveDockableChanged += OnActiveDockable;
        _factory.DockableClosing += OnDockableClosing;
        _factory.DockableClosed += OnDockableClosed;

        BuildLayout();

        _viewModel.PropertyChanged += OnEventPropertyChanged;
        _viewModel.Tabs.CollectionChanged += OnTabsChanged;

        // Set before the await, so AddMarket calls made during the first OpenAsync open directly
        // instead of queuing.
        _ready = true;
        Log.Info($"[LW][OnOpened] {_market.Id} layout built, chart={_chartOpen}, width={Width}");
        await _viewModel.OpenAsync(_market, _ladder);
        Log.Info($"[LW][OnOpened] {_market.Id} market opened, tabs={_viewModel.Tabs.Count}, panels={_panels.Count}");

        foreach (var (market, ladder) in _pending)
            await _viewModel.OpenAsync(market, ladder);
        _pending.Clear();
    }

    void OnClosed(object sender, EventArgs e)
    {
        if (!_ready) return;
        // Runs before the handlers are detached, while _columns and the chart state still describe
        // the current layout.
        RememberSize();

        _viewModel.PropertyChanged -= OnEventPropertyChanged;
        _viewModel.Tabs.CollectionChanged -= OnTabsChanged;
        _factory.ActiveDockableChanged -= OnActiveDockable;
        _factory.DockableClosing -= OnDockableClosing;
        _factory.DockableClosed -= OnDockableClosed;

        // Detaches the Columns handler from the tracked tab.
        TrackColumns(null);
        _viewModel.CloseAll();
    }

    LadderChartModel CreateChart(StockMarket market)
    {
        return ActivatorUtilities.CreateInstance<LadderChartModel>(App.Services, market);
    }

    /// <summary>
    /// Builds the dock layout -- see LadderFactory -- and assigns it
    /// to the DockControl.
    /// </summary>
    void BuildLayout()
    {
        var layout = _factory.CreateLayout(_chartOpen, _boardOpen, ChartShare(), _panels, Panel(_viewModel.Selected));
        _factory.InitLayout(layout);
        Dock.Factory = _factory;
        Dock.Layout = layout;
        Log.Info($"[LW][BuildLayout] root set, markets dock={(_factory.Markets == null ? "null" : "set")}, chart dock={(_factory.ChartDock == null ? "null" : "set")}");
    }

    LadderMarketPanel Panel(LadderViewModel tab)
    {
        foreach (var panel in _panels)
        {
            if (ReferenceEquals(panel.Tab, tab))
                return panel;
        }
        return null;
    }

    void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Mirror the view-model's tab collection with one dock panel per tab.
        if (e.NewItems != null)
        {
            // Each panel joins _panels even without a markets dock, so Panel lookups and the
            // CanClose rule still count it.
            foreach (LadderViewModel tab in e.NewItems)
            {
                var panel = new LadderMarketPanel
                {
                    Id = tab.MarketId,
                    Title = tab.TabTitle,
                    Tab = tab,
                    CanFloat = false,
                    CanPin = false,
                };
                _panels.Add(panel);

                var markets = _factory.Markets;
                if (markets != null)
                {
                    _factory.AddDockable(markets, panel);
                    Log.Info($"[LW][OnTabsChanged] panel {panel.Id} added, in dock={markets.VisibleDockables?.Count ?? 0}, owner={panel.Owner?.Id ?? "-"}");
                }
                else
                {
                    Log.Info($"[LW][OnTabsChanged] panel {panel.Id} kept, no markets dock");
                }
            }
        }

        if (e.OldItems != null)
        {
            foreach (LadderViewModel tab in e.OldItems)
            {
                LadderMarketPanel panel = Panel(tab);
                if (panel == null) continue;

                // A panel closed from the dock was already removed in OnDockableClosed, so Panel
                // returns null above and no second removal is tried.
                _panels.Remove(panel);
                if (panel.Owner != null)
                    _factory.RemoveDockable(panel, false);
            }
        }

        // With a single panel CanClose is false; together with OnDockableClosing this keeps at
        // least one market panel.
        foreach (var panel in _panels)
            panel.CanClose = _panels.Count > 1;

        ShowSelected();
    }

    void ShowSelected()
    {
        LadderMarketPanel panel = Panel(_viewModel.Selected);
        var markets = _factory.Markets;
        if (panel == null || markets == null) return;

        // Activate the panel of the selected tab.
        if (markets.ActiveDockable == panel) return;

        _factory.SetActiveDockable(panel);
        _factory.SetFocusedDockable(markets, panel);
        Log.Info($"[LW][ShowSelected] {panel.Id} active={(markets.ActiveDockable == panel ? "yes" : "no")}");
    }

    void OnActiveDockable(object sender, ActiveDockableChangedEventArgs e)
    {
        // Only a different tab is assigned, which ends the Selected, ShowSelected, activation and
        // back-to-Selected round trip.
        if (e.Dockable is LadderMarketPanel panel && panel.Tab is { } tab
            && !ReferenceEquals(_viewModel.Selected, tab))
        {
            _viewModel.Selected = tab;
        }
    }

    void OnDockableClosing(object sender, DockableClosingEventArgs e)
    {
        // The last market panel stays open.
        if (e.Dockable is LadderMarketPanel && _panels.Count <= 1)
            e.Cancel = true;
    }

    void OnDockableClosed(object sender, DockableClosedEventArgs e)
    {
        // Closing a market panel closes its tab, and the tabs' CollectionChanged
        // then tears the panel out of the layout.  Closing the chart or board hides it.
        if (e.Dockable is LadderMarketPanel panel && panel.Tab is { } tab)
        {
            // Removed first so that when CloseTabCommand removes the tab, OnTabsChanged finds no
            // panel for it.
            _panels.Remove(panel);
            _viewModel.CloseTabCommand.Execute(tab);
            return;
        }

        if (e.Dockable is LadderChartPanel)
            _viewModel.ChartShown = false;
        else if (e.Dockable is LadderBoardPanel)
            _viewModel.BoardShown = false;
    }

    LadderViewModel CreateTab(StockMarket market)
    {
        // Built through the service provider with the market and this window as extra constructor
        // arguments.
        var tab = ActivatorUtilities.CreateInstance<LadderViewModel>(App.Services, market, this);
        tab.UseBetfair(App.Services.GetRequiredService<ITennisScoreManager>());
        return tab;
    }

    void OnEventPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(EventLadderViewModel.Selected))
        {
            // Columns are tracked first so the width can follow the new tab before its panel is
            // activated.
            TrackColumns(_viewModel.Selected);
            ShowSelected();
        }
        else if (e.PropertyName == nameof(EventLadderViewModel.ChartShown))
            ApplyChart();
        else if (e.PropertyName == nameof(EventLadderViewModel.BoardShown))
            ApplyBoard();
    }

    void TrackColumns(LadderViewModel tab)
    {
        // Selecting the same tab again is a no-op, which avoids subscribing twice.
        if (ReferenceEquals(_tracked, tab)) return;
        if (_tracked != null) _tracked.Columns.CollectionChanged -= OnColumnsChanged;
        _tracked = tab;
        if (_tracked == null) return;

        _tracked.Columns.CollectionChanged += OnColumnsChanged;
        // E.g. OutcomeCount 3 gives _filling 3; a tab whose columns already exist counts as
        // settled and resizes at once.
        _filling = Math.Clamp(_tracked.OutcomeCount, 1, LadderViewModel.MaxColumns);
        _settled = _tracked.Columns.Count > 0;
        if (_settled)
            Resize(_tracked.Columns.Count);
    }

    void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Falls back to the current _columns when no tab is tracked.
        FitColumns(_tracked?.Columns.Count ?? _columns);
    }

    /// <summary>
    /// Resizes the window to the tab's column count, up to four, once the
    /// columns have filled up to the tab's outcome count.
    /// </summary>
    void FitColumns(int count)
    {
        // Trace with _filling 3 and _columns 3: counts 1 and 2 return, 3 settles without a resize
        // because the width already fits; after settling every change resizes.
        if (count <= 0) return;
        if (!_settled)
        {
            if (count < _filling) return;
            _settled = true;
            if (count == _columns) return;
        }

        Resize(count);
    }

    void Resize(int count)
    {
        // Saves the per-column width under the old count first, e.g. Width 900 with 3 columns and
        // no chart stores 300, so 2 columns then give 600.
        RememberSize();
        _columns = Math.Clamp(count, 1, LadderViewModel.MaxColumns);
        Width = FullWidth();
    }

    void ApplyChart()
    {
        if (_chartOpen == _viewModel.ChartShown) return;

        // Saved before _chartOpen flips, so the chart's width is still subtracted from the stored
        // ladder width.
        RememberSize();
        _chartOpen = _viewModel.ChartShown;
        _settings.Settings.Window.LadderChart = _chartOpen;
        _settings.Save(AppSettingType.Window);

        if (!_chartOpen)
        {
            _factory.HideChart();
            Width = FullWidth();
            return;
        }

        // The width grows before the chart is shown so ChartShare is computed from the new width.
        Width = FullWidth();
        _factory.ShowChart(ChartShare());
    }

    void ApplyBoard()
    {
        if (_boardOpen == _viewModel.BoardShown) return;

        _boardOpen = _viewModel.BoardShown;
        _settings.Settings.Window.LadderBoard = _boardOpen;
        _settings.Save(AppSettingType.Window);

        if (_boardOpen)
            _factory.ShowBoard();
        else
            _factory.HideBoard();
    }

    /// <summary>Chart share of the window, from the default chart width.</summary>
    double ChartShare()
    {
        // E.g. Width 1240 gives 640/1240, about 0.52; a width of 700 gives 0.91, clamped to 0.8;
        // Max(1, Width) avoids dividing by zero.
        return Math.Clamp(DefaultChartWidth / Math.Max(1, Width), 0.1, 0.8);
    }

    double FullWidth()
    {
        // E.g. LadderWidth 300, 2 columns, chart 640: max(MinWidth, 600) + 640 = 1240, then capped
        // to the working area; MinWidth bounds only the ladder part.
        return Math.Min(Math.Max(MinWidth, _settings.Settings.Window.LadderWidth * _columns) + ChartWidth(), MaxOpenWidth());
    }

    double ChartWidth()
    {
        if (!_chartOpen)
            return 0;

        var chart = _factory.ChartDock;
        // Once the chart dock exists and the width is known, the chart takes its current
        // proportion of the width; otherwise the default 640 is assumed.
        if (chart != null && Width > 0)
            return Width * chart.Proportion;

        return DefaultChartWidth;
    }

    /// <summary>
    /// The market of the selected tab with its first shown runner, or null.
    /// </summary>
    public LadderPick Pick()
    {
        if (!_ready) return null;
        var tab = _viewModel.Selected;
        if (tab == null) return null;

        var market = tab.ShownMarket;
        // First column whose runner exists in the shown market, else the market's first runner;
        // null when the market has no runners.
        var alert = tab.Columns.Select(c => market.Runner(c.RunnerId)).FirstOrDefault(r => r != null)
            ?? market.Runners.FirstOrDefault();

        return alert == null ? null : new LadderPick(market, alert);
    }

    public void AddMarket(StockMarket market, StockLadder ladder = null)
    {
        if (_ready)
            _ = _viewModel.OpenAsync(market, ladder);
        else
            _pending.Add((market, ladder));
    }

    void RememberSize()
    {
        // Only a normal window's size is stored, so maximized or minimized sizes never overwrite
        // it.
        if (WindowState != WindowState.Normal) return;

        // Ladder width without the chart, floored at 0, split evenly over the columns.
        _settings.Settings.Window.LadderWidth = Math.Max(0, Width - ChartWidth()) / _columns;
        _settings.Settings.Window.LadderHeight = Height;
        _settings.Save(AppSettingType.Window);
    }

    /// <summary>Working-area width of the screen the window is on.</summary>
    double MaxOpenWidth()
    {
        // Falls back to the primary screen; with no screen at all the width is not capped.
        var screen = Screens.ScreenFromWindow(this) ?? Screens.Primary;
        if (screen == null) return double.MaxValue;

        // WorkingArea is in physical pixels, so dividing by Scaling gives the same units as Width.
        return screen.WorkingArea.Width / screen.Scaling;
    }

    public void Show(NotificationType type, string title, string message)
    {
        // Nothing is shown before OnOpened creates the manager, which keeps at most three items;
        // each lasts ten seconds with the Light class.
        _manager?.Show(
            new Notification(title, message, NotificationType.Information, TimeSpan.FromSeconds(10)),
            type,
            classes: ["Light"]);
    }
}
