using System;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Platform;
using Avalonia.Input;
using Avalonia.Interactivity;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Extensions;
using GalmeLia.App.Defines;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.App.Settings;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

namespace GalmeLia.App.Windows.LadderWindows;

/// <summary>
/// Window holding one ladder tab per open market of an event.
/// </summary>
public partial class LadderWindow : Window, INotificationShow
{
    private readonly WindowNotificationManager _manager;
    private readonly EventLadderViewModel _viewModel;
    private readonly ISettingManager? _settings;
    // Whichever tab we draw columns for, moved along with the selection.
    private LadderViewModel? _tracked;
    private int _columns = 1;
    // Columns expected for the tracked tab; it counts as settled once that
    // many have arrived rather than after an amount of time.
    private int _filling = 1;
    private bool _settled;

    /// <summary>
    /// Initializes a new instance of the <see cref="LadderWindow"/> class.
    /// </summary>
    public LadderWindow()
    {
        _viewModel = new EventLadderViewModel();
        _settings = null;

        InitializeComponent();

        // At most three notifications are shown at once.
        _manager = new WindowNotificationManager(this) { MaxItems = 3 };

        if (Avalonia.Controls.Design.IsDesignMode)
            Avalonia.Controls.Design.SetDataContext(this, _viewModel);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LadderWindow"/> class.
    /// </summary>
    public LadderWindow(StockMarket market, StockLadder? ladder = null)
    {
        InitializeComponent();
        this.UseThemedIcon();

        _manager = new WindowNotificationManager(this) { MaxItems = 3 };
        _viewModel = new EventLadderViewModel(market, m =>
            ActivatorUtilities.CreateInstance<LadderViewModel>(App.Services, m, this));

        DataContext = _viewModel;
        _settings = App.Services.GetRequiredService<ISettingManager>();

        // Start wide enough for the market's own outcome count.
        _columns = Math.Clamp(market.Runners.Count, 1, 4);
        Width = Math.Min(
            Math.Max(MinWidth, _settings.Settings.LadderWidth * _columns),
            MaxOpenWidth()
        );
        Height = Math.Max(MinHeight, _settings.Settings.LadderHeight);

        _viewModel.PropertyChanged += OnEventPropertyChanged;

        Opened += async (_, _) =>
        {
            await _viewModel.OpenAsync(market, ladder);
        };
        Closed += (_, _) =>
        {
            // The size is saved while _columns still matches the shown columns, before the tabs
            // are closed.
            RememberSize();
            _viewModel.PropertyChanged -= OnEventPropertyChanged;
            TrackColumns(null);
            _viewModel.CloseAll();
        };
    }

    // The selected tab is the one shown in this window, so the window is asked to
    // fit its columns.
    private void OnEventPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(EventLadderViewModel.Selected))
            TrackColumns(_viewModel.Selected);
    }

    private void TrackColumns(LadderViewModel? tab)
    {
        // Selecting the same tab again would subscribe twice.
        if (ReferenceEquals(_tracked, tab)) return;

        // Unhook the previous tab first so its column changes no longer resize this window.
        if (_tracked != null)
            _tracked.Columns.CollectionChanged -= OnColumnsChanged;

        _tracked = tab;
        if (_tracked == null) return;

        _tracked.Columns.CollectionChanged += OnColumnsChanged;
        // This uses the same 1 to 4 range as the window, so a market with no outcomes still waits
        // for one column.
        _filling = Math.Clamp(_tracked.OutcomeCount, 1, 4);
        // A tab that already has columns, such as one selected again, resizes now, because no more
        // column changes may come to trigger it.
        _settled = _tracked.Columns.Count > 0;

        if (_settled) Resize(_tracked.Columns.Count);
    }

    private void OnColumnsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        FitColumns(_tracked?.Columns.Count ?? _columns);
    }

    private void FitColumns(int count)
    {
        // An empty column list leaves the width as it is.
        if (count <= 0) return;

        if (!_settled)
        {
            // Still filling this tab; wait until the expected columns are there.
            if (count < _filling) return;

            _settled = true;
            // While filling, reaching the current count needs no resize, so the saved size stays
            // untouched.
            if (count == _columns) return;
        }

        Resize(count);
    }

    /// <summary>
    /// RememberSize runs first so the width is divided by the old column count. For example, 700
    /// wide at 2 columns stores 350, and then 3 columns open at 1050.
    /// </summary>
    private void Resize(int count)
    {
        // Save the size for the current column count before changing it.
        RememberSize();

        _columns = Math.Clamp(count, 1, 4);
        Width = Math.Min(
            Math.Max(MinWidth, _settings!.Settings.LadderWidth * _columns),
            MaxOpenWidth()
        );
    }

    /// <summary>
    /// The selected tab's market and runner, or null when there is none.
    /// </summary>
    public LadderPick? Pick()
    {
        var tab = _viewModel.Selected;
        if (tab == null) return null;

        var market = tab.ShownMarket;
        // This takes the first column whose runner is in the shown market, otherwise the market's
        // first runner. It is null only when the market has no runners.
        var runner = tab.Columns
            .Select(c => market.Runner(c.RunnerId))
            .FirstOrDefault(r => r != null)
            ?? market.Runners.FirstOrDefault();

        return runner == null ? null : new LadderPick(market, runner);
    }

    /// <summary>
    /// Opens another market in this event's window.
    /// </summary>
    public void AddMarket(StockMarket market, StockLadder? ladder = null)
    {
        _viewModel.OpenAsync(market, ladder);
    }

    private void RememberSize()
    {
        // A maximized window reports its screen size, which isn't the setting.
        if (WindowState != WindowState.Normal) return;

        // Kept per column, adding columns keeps each column's own width.
        _settings!.Settings.LadderWidth = Width / _columns;
        _settings.Settings.LadderHeight = Height;
        _settings.Save();
    }

    // Keeps the window no wider than the working area of its own screen.
    private double MaxOpenWidth()
    {
        // WorkingArea is in physical pixels, so dividing by Scaling gives the window's own units.
        var screen = Screens.ScreenFromWindow(this) ?? Screens.Primary;
        // If there is no screen at all just trust the setting.

        return screen == null ? double.MaxValue : screen.WorkingArea.Width / screen.Scaling;
    }

    /// <inheritdoc />
    public void Show(NotificationType type, string title, string message)
    {
        _manager.Show(new Notification(title, message, expiration: TimeSpan.FromSeconds(10)), type,
            classes: new[] { "Light" });
    }

}
