/*
 * Builds the settings window's tab view models from the program's service provider. The sounds and
 * ladder tabs are resolved from the container as they are, while the general, Polymarket and
 * diagnostics tabs are constructed here from services resolved for them. Each tab is created once,
 * in the constructor, and exposed as a read-only property.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Secrets;
using GalmeLia.App.Telemetry;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.DiagnosticsViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.GeneralViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.LadderViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.PolymarketViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.SoundViews;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews;

/// <summary>
/// The settings window's tabs, each on the program's services; every change is saved by its tab.
/// </summary>
public sealed class SettingsViewModel
{
    public SettingsViewModel(IServiceProvider services)
    {
        // One settings manager is resolved and given to both the general and the diagnostics tabs,
        // so they share it. GetRequiredService throws when a service is not registered, which
        // fails the constructor.
        var settings = services.GetRequiredService<ISettingManager>();
        General = new GeneralViewModel(settings, services.GetRequiredService<ILocalization>());
        Sounds = services.GetRequiredService<SoundViewModel>();
        Ladder = services.GetRequiredService<LadderSettingsViewModel>();
        Polymarket = new PolymarketSettingsViewModel(services.GetRequiredService<ISecretStore>(),
            services.GetRequiredService<IStockSession>(), services.GetRequiredService<ILogger>());
        Diagnostics = new DiagnosticsViewModel(settings, services.GetRequiredService<ITelemetry>());
    }

    public GeneralViewModel General { get; }
    public SoundViewModel Sounds { get; }
    public LadderSettingsViewModel Ladder { get; }
    public PolymarketSettingsViewModel Polymarket { get; }
    public DiagnosticsViewModel Diagnostics { get; }
}
