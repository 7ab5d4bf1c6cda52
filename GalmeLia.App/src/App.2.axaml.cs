using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Platform;
using Avalonia.Styling;
using Avalonia.Threading;
using GalmeLia.App.Audio;
using GalmeLia.App.Automation;
using GalmeLia.App.Cloud;
using GalmeLia.App.Docks;
using GalmeLia.App.Docks.Models;
using GalmeLia.App.Extensions;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Polymarket;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.App.Legal;
using GalmeLia.App.Settings;
using GalmeLia.App.Telemetry;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows.ConnectionWindows;
using GalmeLia.App.Windows.DiagnosticsWindows;
using GalmeLia.App.Windows.GridWindows;
using GalmeLia.App.Windows.LadderWindows;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Windows.MainWindows.FavouritesViews;
using GalmeLia.App.Windows.MainWindows.OrdersViews;
using GalmeLia.App.Windows.SettingsWindows;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.LadderViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews;
using GalmeLia.App.Windows.TermsWindows;
using GalmeLia.App.Windows.UpdateWindows;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;
using GalmeLia.Themes;
using Dock.Avalonia.Themes.Fluent;
using NLog;
using GalmeLia.App.Windows;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

namespace GalmeLia.App;

public class App : Application
{
	private static ConnectionWindow _connectionWindow = null!;
	/// <summary>
	/// This is null until StartMainWindow, which is why the placement methods and Exit test it.
	/// </summary>
	private static MainWindow _mainWindow = null!;
	private static ApiStatsWindow? _apiStatsWindow;
	private static DocksWindow? _docksWindow;
	private static readonly Dictionary<(string kind, string id), Window> _marketWindows = [];
	private static LadderWindow? _lastLadder;
	private static bool _exiting;

    public static IServiceProvider Services = null!;
    private static readonly TaskCompletionSource _ready = new();
    public static Task Ready => _ready.Task;

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);

        Styles.Add(new DockFluentTheme());
        DockBrushes.Apply(this);

        PropertyGridLocalization.Attach();
        EngineSettingTypes.Register();
	}

    public static void StartMainWindow()
    {
        var balances = Services.GetRequiredService<IBalanceService>();
        Services.GetRequiredService<ISoundService>().Attach(balances);

        balances.Start();
        Services.GetRequiredService<IPortfolioService>().Start();

        _mainWindow = new(_connectionWindow.GetScreenIndex());
        _mainWindow.Show();
        // The connection window is hidden rather than closed because BackToConnection shows the
        // same instance again.
        _connectionWindow.Hide();
	}

    public static void OpenLadderWindow(StockMarket market, StockLadder? ladder = null) =>
        TrackAndShow("LadderWindow", market.EventId ?? market.Id, () => Remembered(new LadderWindow(market, ladder)),
            reuse: already => (already as LadderWindow)?.AddMarket(market, ladder));

    public static LadderPick? LadderPick()
    {
        // The most recently activated ladder is preferred, then any tracked ladder window. The
        // result is null when no ladder is open.
        var ladders = _lastLadder ?? _marketWindows.Values.OfType<LadderWindow>().LastOrDefault();
        return ladders?.Pick();
    }

    private static LadderWindow Remembered(LadderWindow window)
    {
        _lastLadder = window;
        window.Activated += (_, _) => _lastLadder = window;
        window.Closed += (_, _) =>
        {
            // The handler checks identity so that an older ladder closing late cannot clear the
            // reference to a newer one.
            if (ReferenceEquals(_lastLadder, window)) _lastLadder = null;
        };
        return window;
    }

    public static void OpenApiStatsWindow()
    {
        if (_apiStatsWindow is not null)
        {
            BringToFront(_apiStatsWindow);
            return;
        }

        var window = new ApiStatsWindow();
        _apiStatsWindow = window;
        window.Closed += (_, _) =>
        {
            if (ReferenceEquals(_apiStatsWindow, window)) _apiStatsWindow = null;
        };
        PlaceNearMain(window);
        window.Show();
    }

    // The docks window fills the space to the right of the main window on its screen, down to the
    // bottom of the working area. FillLeastWidth is the least width that space must have; otherwise
    // the docks window is placed like any other window.
    private const double FillLeastWidth = 900;

    private const double CascadeStep = 28;

    public static void OpenDocksWindow()
    {
        if (_docksWindow is not null)
        {
            BringToFront(_docksWindow);
            return;
        }

        // LadderPick is passed as a delegate, so the docks read whichever ladder is current at the
        // time of use.
        var window = new DocksWindow(new DocksViewModel(
            Services.GetRequiredService<IAutomationService>(), LadderPick));
        _docksWindow = window;
        window.Closed += (_, _) =>
        {
            if (ReferenceEquals(_docksWindow, window)) _docksWindow = null;
        };
        if (!FillBesideMain(window)) PlaceNearMain(window);
        window.Show();
    }

    private static bool FillBesideMain(Window window)
    {
        var main = _mainWindow;
        var screen = main is null ? null : main.Screens.ScreenFromWindow(main) ?? main.Screens.Primary;
        if (screen is null) return false;

        var scale = screen.Scaling;
        var area = screen.WorkingArea;
        // Position is in device pixels and Bounds in device-independent units, so only the width
        // is scaled. With an area 3840 px wide at X 0, the main window at X 0 with a width of 1200
        // at scale 1.5 gives mainRight 1800 and a free width of (3840 - 1800) / 1.5 = 1360.
        var mainRight = main!.Position.X + (int)(main.Bounds.Width * scale);
        // If the main window's top lies outside the working area, it is pulled back inside so the
        // docks window starts on screen.
        var mainTop = Math.Clamp(main.Position.Y, area.Y, area.Y + area.Height);
        var width = (area.X + area.Width - mainRight) / scale;
        // The main window's chrome is taken off so the docks window's outer frame, not just its
        // content, ends at the bottom of the working area.
        var height = (area.Y + area.Height - mainTop) / scale - WindowChrome(main);

        // height <= 0 is tested on its own too, because a comparison against a NaN MinHeight is
        // always false.
        if (width < FillLeastWidth || height < window.MinHeight || height <= 0) return false;

        window.Width = width;
        window.Height = height;
        window.WindowStartupLocation = WindowStartupLocation.Manual;
        window.Position = new(mainRight, mainTop);
        return true;
    }

    public static void OpenGridWindow(StockMarket market) =>
        TrackAndShow("GridWindow", market.Id, () => new GridWindow(market));

    // A market window keeps the layout its user arranged, so asking for it again raises that window
    // rather than throwing it away or piling on a second copy. Each new window is cascaded by how
    // many are already open, so they seldom land exactly on top of one another.
    private static void TrackAndShow(string kind, string id, Func<Window> create,
        Action<Window>? reuse = null)
    {
        var key = (kind, id);
        if (_marketWindows.TryGetValue(key, out var already))
        {
            reuse?.Invoke(already);
            BringToFront(already);
            return;
        }

        var window = create();
        PlaceNearMain(window);
        window.Closed += (_, _) =>
        {
            // The entry is removed only while it still maps to this window, so a newer window
            // under the same key stays tracked.
            if (_marketWindows.TryGetValue(key, out var tracked) && ReferenceEquals(tracked, window))
                _marketWindows.Remove(key);
        };
        _marketWindows[key] = window;
        window.Show();
    }

    private static void BringToFront(Window window)
    {
        // A minimized window is restored first, since Activate alone may leave it minimized.
        if (window.WindowState == WindowState.Minimized) window.WindowState = WindowState.Normal;
        window.Show();
        window.Activate();
    }

    // A window opened for a market should appear next to the main window rather than floating at the
    // centre of the primary monitor. Screen areas and window positions are in device pixels while
    // window sizes are in device-independent units, so sizes are scaled before they are compared.
    private static void PlaceNearMain(Window window)
    {
        var main = _mainWindow;
        var screen = main is null ? null : main.Screens.ScreenFromWindow(main) ?? main.Screens.Primary;
        if (screen is null) return; // before the main window exists there is nothing to place against

        var scale = screen.Scaling;
        var area = screen.WorkingArea;
        // This must run before height is converted to device pixels below, because that conversion
        // reads window.Height.
        if (window is LadderWindow) MatchHeight(window, main, area.Height / scale);
        var width = (int)(window.Width * scale);
        var height = (int)(window.Height * scale);
        var mainWidth = (int)(main.Bounds.Width * scale);
        // The title bar and frame around the main window's content, in device pixels.
        var chrome = (int)(WindowChrome(main) * scale);

        var sideways = main.Position.X + mainWidth;
        if (sideways + width > area.X + area.Width)
            sideways = main.Position.X - width < area.X ? area.X + Math.Max(0, area.Width - width) : main.Position.X - width;
        // The chrome is included so the framed window, not just its content, stays above the
        // bottom of the area.
        var top = Math.Clamp(main.Position.Y, area.Y,
            area.Y + Math.Max(0, area.Height - height - chrome));

        // Each window opened more shifts the next one further down and across, and may wrap back to the
        // origin once there is no room to do so.
        var step = Math.Max(1, (int)(CascadeStep * scale));
        // The window being placed is not yet in _marketWindows, because TrackAndShow adds it after
        // placing, so the first market window takes slot 0.
        var opened = _marketWindows.Count;
        sideways += Shift(opened, step, area.X + area.Width - (sideways + width));
        top += Shift(opened, step, area.Y + area.Height - (top + chrome + height));

        window.WindowStartupLocation = WindowStartupLocation.Manual;
        window.Position = new(sideways, top);
    }

    // The cascade wraps back to the origin once there is no room to continue it, so a long run of
    // opened windows starts its pattern over rather than walking off the desktop.
    private static int Shift(int slot, int step, int room)
    {
        var steps = room / step;
        // Cascade slots repeat every steps + 1 windows. With room 100 and step 28, steps is 3, so
        // slots 0 to 3 shift by 0, 28, 56 and 84 and slot 4 wraps to 0. When room is smaller than
        // one step, or negative, the shift is 0.
        return steps > 0 ? slot % (steps + 1) * step : 0;
    }

    // A ladder takes the main window's height, capped by the room on the screen, so it does not stand
    // shorter than the main window beside it; it never goes below its own minimum height.
    private static void MatchHeight(Window window, Window main, double room)
    {
        var reachable = main.Bounds.Height;
        // Bounds can be NaN or 0 before layout. In that case the window keeps its own height.
        if (double.IsNaN(reachable) || reachable <= 0 || room <= 0) return;
        var floor = double.IsNaN(window.MinHeight) ? 0 : window.MinHeight;
        window.Height = Math.Max(floor, Math.Min(reachable, room));
    }

    // The gap between a window's outer frame and its content area, in device-independent units.
    private static double WindowChrome(Window window)
    {
        var frame = window.FrameSize;
        // FrameSize is null until the window has a platform frame, and the chrome then counts as
        // 0.
        return frame is { } size ? size.Height - window.Bounds.Height : 0;
    }

    public static void BackToConnection()
    {
        var balances = Services.GetRequiredService<IBalanceService>();
        Services.GetRequiredService<ISoundService>().Detach(balances);
        balances.Stop();
        Services.GetRequiredService<IPortfolioService>().Stop();
        Services.GetRequiredService<IOwnStateService>().Clear();
        Services.GetRequiredService<IMarketCatalog>().Clear();

        // The values are copied first because each Close raises Closed, which removes the entry
        // from _marketWindows while it would still be enumerated.
        foreach (var window in _marketWindows.Values.ToArray()) window.Close();
        _docksWindow?.Close();
        Services.GetRequiredService<IStockSession>().Close();
        // The connection window is shown before the main window goes. In OnLastWindowClose mode,
        // closing the last open window would end the app.
        _connectionWindow.Show();
        _mainWindow.CloseToConnection();
    }

	public static void Exit()
	{
		Services.GetRequiredService<IBalanceService>().Stop();
		Services.GetRequiredService<IPortfolioService>().Stop();
		// The values are copied first because closing a window removes it from _marketWindows.
		foreach (var window in _marketWindows.Values.ToArray()) window.Close();
		_apiStatsWindow?.Close();
		_docksWindow?.Close();
        _connectionWindow?.Close();
        _mainWindow?.Close();

		// Shutdown is posted so that it runs after the Close calls above have finished on the UI
		// thread.
		if (Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
			Dispatcher.UIThread.Post(() => desktop.Shutdown());
	}

    public override void OnFrameworkInitializationCompleted()
    {
        var services = new ServiceCollection();
        services.AddSingleton<ILogger>(LogManager.GetCurrentClassLogger());
        services.AddSingleton<ISettingManager, SettingManager>();
        services.AddSingleton<ILocalization>(Loc.Instance);
        services.AddSingleton<ISecretStore>(sp => SecretStore.Create(sp.GetRequiredService<ILogger>()));
        services.AddSingleton<ITelemetry, TelemetryService>();
        services.AddSingleton<IAutomationService>(_ => new AutomationService());
        // One instance owns the relayer key and is also exposed as the stock setup, so the settings dialog
        // and the Polymarket connection view share it instead of each holding a private copy.
        services.AddSingleton<PolymarketRelayerKey>();
        services.AddSingleton<IStockSetup>(sp => sp.GetRequiredService<PolymarketRelayerKey>());
        services.AddSingleton<IStockSession, StockSession>();
        services.AddSingleton<IBalanceService, BalanceService>();
        services.AddSingleton<IOwnStateService, OwnStateService>();
        services.AddSingleton<IPortfolioService, PortfolioService>();
        services.AddSingleton<ISoundService, SoundService>();
        services.AddTransient<ConnectionViewModel>();
        services.AddTransient<BetDexViewModel>();
        services.AddTransient<BetSxViewModel>();
        services.AddTransient<BetfairViewModel>();
        services.AddTransient<PolymarketViewModel>();

        services.AddSingleton<IFavouriteStore, FavouriteStore>();
        services.AddSingleton<ILinkService, LinkService>();
        services.AddSingleton<IMarketCatalog, MarketCatalog>();
        services.AddSingleton<IMarketOpener, MarketOpener>();
        services.AddSingleton<IIconCache, IconCache>();
        services.AddTransient<MainViewModel>();
        services.AddTransient<FavouritesViewModel>();
        services.AddTransient<PositionsViewModel>();
        services.AddTransient<OpenOrdersViewModel>();
        services.AddTransient<HistoryViewModel>();
        services.AddTransient<SoundViewModel>();
        services.AddTransient<LadderSettingsViewModel>();

        services.AddSingleton<IUpdateService, UpdateService>();
        services.AddSingleton<ICloudConnectClient, CloudConnectClient>();
        services.AddSingleton<ITermsService, TermsService>();

        Services = services.BuildServiceProvider();
        // The language is applied before any window is built, so the first window already shows
        // it.
        Loc.Instance.Language = Services.GetRequiredService<ISettingManager>().Settings.Language;
        CrashGuard.WatchDispatcher();
        CrashGuard.Attach(Services.GetRequiredService<ITelemetry>());
        ApiMeterLog.Start();

        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // Until the terms are accepted the app must not end just because a window closes.
            desktop.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // The start runs without being awaited. The app stays alive through OnExplicitShutdown
            // until StartAsync changes the mode.
            _ = StartAsync(desktop);
        }

        base.OnFrameworkInitializationCompleted();
    }

    private static async Task StartAsync(IClassicDesktopStyleApplicationLifetime desktop)
    {
        var settings = Services.GetRequiredService<ISettingManager>();
        var terms = Services.GetRequiredService<ITermsService>();
        var telemetry = Services.GetRequiredService<ITelemetry>();

        LogSetup.Apply(settings.Settings.WriteLog);
        SetTheme(settings.Settings.Theme);
        telemetry.Track(TelemetryKind.Start);

        // A shutdown request is held back once so the exit can be tracked and telemetry flushed
        // before the app ends.
        desktop.ShutdownRequested += (_, e) => OnShutdownRequested(desktop, telemetry, e);

        _connectionWindow = new();
        desktop.MainWindow = _connectionWindow;
        _connectionWindow.Show();
        // This flush is not awaited and is bounded to five seconds, so the gate below opens at
        // once.
        _ = telemetry.FlushAsync(TimeSpan.FromSeconds(5));

        // The terms must be accepted before any trading window opens.
        if (!await TermsWindow.Gate(terms, settings, _connectionWindow))
        {
            desktop.Shutdown();
            return;
        }

        // Only now may closing the last window end the app.
        desktop.ShutdownMode = ShutdownMode.OnLastWindowClose;
        // Ready completes only once the terms are accepted. After a refusal it never completes.
        _ready.TrySetResult();
    }

    private static void OnShutdownRequested(IClassicDesktopStyleApplicationLifetime desktop,
        ITelemetry telemetry, Avalonia.Controls.ApplicationLifetimes.ShutdownRequestedEventArgs e)
    {
        // The first shutdown request is cancelled and handed to FlushAndExitAsync. That call's own
        // Shutdown raises this event again, and with _exiting already set it is let through, so
        // the app ends after one flush and never loops.
        if (_exiting) return;

        _exiting = true;
        e.Cancel = true;
        telemetry.Track(TelemetryKind.Exit);
        _ = FlushAndExitAsync(desktop, telemetry);
    }

    private static async Task FlushAndExitAsync(
        IClassicDesktopStyleApplicationLifetime desktop, ITelemetry telemetry)
    {
        // A failed flush is logged and swallowed, so the shutdown below still happens.
        try { await telemetry.FlushAsync(TimeSpan.FromSeconds(3)); }
        catch (Exception ex) { Program.Logger.Debug(ex, "Telemetry did not flush on exit."); }

        Dispatcher.UIThread.Post(() => desktop.Shutdown());
    }

    public static Task ShowUpdateDialog(UpdateInfo info)
    {
        var owner = _mainWindow?.IsVisible == true ? (Window)_mainWindow : _connectionWindow;
        return UpdateWindow.Show(owner, info, Services.GetRequiredService<IUpdateService>());
    }

    public static Task OpenSettings()
    {
        var owner = _mainWindow?.IsVisible == true ? (Window)_mainWindow : _connectionWindow;
        return SettingsWindow.Open(owner);
    }

    public static void SetTheme(AppTheme theme)
    {
        var app = Current;
        if (app is null) return;

        app.RequestedThemeVariant = theme == AppTheme.Dark ? ThemeVariant.Dark : ThemeVariant.Light;
        app.UnregisterFollowSystemTheme();
    }

    // Loaded once per variant and shared, so switching theme does not reload the icon.
    private static WindowIcon? _iconDark;
    private static WindowIcon? _iconLight;

    /// <summary>
    /// Each icon loads on first use and is reused afterwards.
    /// </summary>
    public static WindowIcon ThemedIcon(ThemeVariant variant) => variant == ThemeVariant.Dark
        ? _iconDark ??= LoadIcon("win/galmelia-dark.ico")
        : _iconLight ??= LoadIcon("win/galmelia-light.ico");

    private static WindowIcon LoadIcon(string relativePath) =>
        new(AssetLoader.Open(new Uri($"avares://GalmeLia.App/Assets/Icons/{relativePath}")));
}
