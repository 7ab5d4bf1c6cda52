/*
 * Hosts a tennis market window whose panels live in a dockable layout. The market constructor
 * builds a ladder view model and a window view model from the app's service container, then shows
 * the stored layout or the factory default. Panel buttons bring an existing panel forward or
 * re-create it in its home dock. Reset discards the stored layout and rebuilds the default, and
 * closing saves whichever root is current.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Interactivity;
using Dock.Model;
using Dock.Model.Controls;
using Dock.Model.Core;
using GalmeLia.App.Automation;
using GalmeLia.App.Audio;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.TennisWindows.Layout;
using GalmeLia.Stock.Markets;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace GalmeLia.App.Windows.TennisWindows;

public partial class TennisWindow : Window, INotificationShow
{
    private readonly WindowNotificationManager _manager;
    private readonly LayoutStore _store = new(LayoutFile);
    private readonly TennisFactory _factory;
    /// <summary>
    /// Replaced by ResetLayout, so handlers read the current layout when they run.
    /// </summary>
    private IRootDock? _root;

    private const string LayoutFile = "tennis-layout.json";

    public TennisWindow()
    {
        InitializeComponent();
        _manager = new WindowNotificationManager(this) { MaxItems = 3 };
        // Without a market there is no view model, no stored layout and no open or close handlers;
        // only the default layout is shown.
        _factory = new TennisFactory(null);
        _root = _factory.CreateLayout();
        Show(_root);
    }

    public TennisWindow(StockMarket market)
    {
        InitializeComponent();
        _manager = new WindowNotificationManager(this) { MaxItems = 3 };

        var prices = ActivatorUtilities.CreateInstance<LadderViewModel>(App.Services, market, this);
        var model = new TennisWindowViewModel(
            prices,
            market,
            App.Services.GetRequiredService<IStockSession>(),
            App.Services.GetRequiredService<ITennisScoreManager>(),
            App.Services.GetRequiredService<IAutomationService>(),
            App.Services.GetRequiredService<AppEngineScores>(),
            App.Services.GetRequiredService<ISoundService>(),
            App.Services.GetRequiredService<ILogger>());
        DataContext = model;
        Title = $"GalmeLia — {model.Title}";

        _factory = new TennisFactory(model);
        _root = _store.Load() ?? _factory.CreateLayout();
        Show(_root);

        Opened += async (_, _) => await model.StartAsync();
        // Saves the _root field at close time, so a layout rebuilt by ResetLayout is the one
        // persisted.
        Closing += (_, _) => _store.Save(_root);
        Closed += (_, _) => model.Dispose();
    }

    public void Show(NotificationType type, string title, string message)
    {
        _manager.Show(
            new Notification(title, message, NotificationType.Information, TimeSpan.FromSeconds(10)),
            type, classes: ["Light"]);
    }

    private void OnPanelClick(object? sender, RoutedEventArgs e)
    {
        if (sender is Button { Tag: string id })
            OpenPanel(id);
    }

    private void OnResetClick(object? sender, RoutedEventArgs e) => ResetLayout();

    private void OpenPanel(string id)
    {
        // A panel still in the layout is only activated and focused in its owning dock, so no
        // duplicate is created.
        var existing = _factory.FindDockable(_root!, d => d.Id == id);
        if (existing is not null)
        {
            _factory.SetActiveDockable(existing);
            if (existing.Owner is IDock owner)
                _factory.SetFocusedDockable(owner, existing);
            return;
        }

        // Dock the re-created panel into its default home dock.
        var dockId = id switch
        {
            "Chart" => "Documents",
            "Points" or "Trades" or "Orders" => "ActionsDock",
            _ => $"{id}Dock",
        };
        // Other ids map to the id plus "Dock", so "Score" becomes "ScoreDock". If that dock is
        // absent, the whole layout is reset instead of picking another target.
        if (_factory.FindDockable(_root!, d => d.Id == dockId) is not IDock dock)
        {
            ResetLayout();
            return;
        }
        var created = _factory.CreatePanel(id);
        _factory.AddDockable(dock, created);
        _factory.SetActiveDockable(created);
        _factory.SetFocusedDockable(dock, created);
    }

    private void ResetLayout()
    {
        // Forgetting the store first stops a later Load from bringing back the discarded
        // arrangement.
        _store.Forget();
        _root = _factory.CreateLayout();
        Show(_root);
    }

    private void Show(IRootDock root)
    {
        // The root is initialised before the control receives it, and Factory is set before
        // Layout.
        _factory.InitLayout(root);
        Dock.Factory = _factory;
        Dock.Layout = root;
    }
}
