/*
 * Builds the dependency-injection container for the application. Nearly every service is a
 * singleton shared by all its consumers, while view models are transient, so each resolution
 * produces a fresh one. Build creates a new ServiceCollection on every call, so singletons are
 * shared only within one returned provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using GalmeLia.App.Cloud;
using GalmeLia.App.Docks;
using GalmeLia.App.Favourites;
using GalmeLia.App.Icons;
using GalmeLia.App.Legal;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Windows.MainWindows;
using GalmeLia.App.Windows.MainWindows.FavouritesViews;
using GalmeLia.App.Windows.MainWindows.OrdersViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.LadderViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Audio;
using GalmeLia.App.Automation;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Secrets;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Services.Links;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Services.Themes;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Telemetry;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows;
using GalmeLia.App.Managers.Windows;

namespace GalmeLia.App.Hosting
{
    public sealed class AppServices
    {
        public IServiceProvider Build()
        {
            ServiceCollection services = new ServiceCollection();

            // The logger named "App" is registered as a ready-made instance, so every consumer
            // gets the same logger.
            services.AddSingleton<ILogger>(NLog.LogManager.GetLogger("App"));
            services.AddSingleton<ISettingManager, SettingManager>();
            // Registers the existing Loc.Instance instead of letting the container construct one,
            // so code that uses Loc directly and injected consumers share one object.
            services.AddSingleton<ILocalization>(Loc.Instance);
            // Built by a factory on first resolution, which passes in the logger registered above.
            services.AddSingleton<ISecretStore>(provider => SecretStore.Create(provider.GetRequiredService<ILogger>()));
            services.AddSingleton<ITelemetry, TelemetryService>();
            services.AddSingleton<ITermsService, TermsService>();
            services.AddSingleton<IUpdateService, UpdateService>();
            services.AddSingleton<IThemeService, ThemeService>();

            services.AddSingleton<PropertyGridSetup>();

            // AppLifetime is registered as itself, and IAppLifetime resolves to that same
            // instance, so both lookups return one object rather than two separate singletons.
            services.AddSingleton<AppLifetime>();
            services.AddSingleton<IAppLifetime>(provider => provider.GetRequiredService<AppLifetime>());

            services.AddSingleton<WindowPlacement>();

            services.AddSingleton<IWindowManager, WindowManager>();
            services.AddSingleton<ITradingSession,TradingSession>();
            services.AddSingleton<SmartManager>();
            services.AddSingleton<AppEngineScores>();
            services.AddSingleton<IAutomationService, AutomationService>();
            services.AddSingleton<IStockSession, StockSession>();
            services.AddSingleton<IBalanceService, BalanceService>();
            services.AddSingleton<IPortfolioService, PortfolioService>();
            services.AddSingleton<ISoundService, SoundService>();
            // Constructor arguments of these singletons come from the other registrations; for
            // example, FavouriteStore receives the ISettingManager and IStockSession singletons.
            services.AddSingleton<IFavouriteStore, FavouriteStore>();
            services.AddSingleton<ILinkService, LinkService>();
            services.AddSingleton<IMarketCatalog, MarketCatalog>();
            services.AddSingleton<IMarketOpener, MarketOpener>();
            services.AddSingleton<IIconCache, IconCache>();
            services.AddSingleton<ICloudConnectClient, CloudConnectClient>();
            services.AddSingleton<ITennisScoreManager, TennisScoreManager>();

            // Each resolution builds a new view model, while the services injected into it remain
            // the shared singletons above.
            services.AddTransient<ConnectionViewModel>();
            services.AddTransient<BetDexViewModel>();
            services.AddTransient<BetSxViewModel>();
            services.AddTransient<BetfairViewModel>();
            services.AddTransient<PolymarketViewModel>();

            services.AddTransient<MainViewModel>();
            services.AddTransient<FavouritesViewModel>();
            services.AddTransient<PositionsViewModel>();
            services.AddTransient<OpenOrdersViewModel>();
            services.AddTransient<HistoryViewModel>();
            services.AddTransient<SoundViewModel>();
            services.AddTransient<LadderSettingsViewModel>();

            // With default options, dependencies are not validated here, so a missing registration
            // shows up only when that service is first resolved.
            return services.BuildServiceProvider();
        }
    }
}
