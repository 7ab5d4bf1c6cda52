/*
 * Backs the connection view. On construction it reads the theme and language from the general
 * settings, applies the theme, and starts an update check without waiting for it. If the check
 * finds a newer version, it stores it, sets the status text, waits for the app lifetime to be
 * ready, then shows the update window, and confirming that window exits the app. Theme and
 * language edits are written back to the settings and saved right away.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Services.Themes;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.General;
using GalmeLia.App.Stocks;
using GalmeLia.App.Updates;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews;

public partial class ConnectionViewModel : ObservableObject
{
    private readonly ISettingManager _settingManager;
    private readonly IUpdateService _updates;
    private readonly ILocalization _localization;
    private readonly IThemeService _themes;
    private readonly IWindowManager _windows;
    private readonly Hosting.IAppLifetime _lifetime;
    private UpdateInfo? _pending;

    public string StockName => StockBrand.Name(_settingManager?.Settings.General.LastStock);

    [ObservableProperty] private string _versionStatus = Loc.T("Connect_CheckingUpdates");

    /// <summary>
    /// this constructor leaves every service field null; StockName's null-conditional access and
    /// the guard in OnLanguageChanged tolerate that.
    /// </summary>
    public ConnectionViewModel() { }

    public ConnectionViewModel(ISettingManager settingManager, IUpdateService updates, ILocalization localization, IThemeService themes, IWindowManager windows, Hosting.IAppLifetime lifetime)
    {
        _windows = windows;
        _lifetime = lifetime;
        _settingManager = settingManager;
        // any settings change may alter the last stock, so StockName is re-raised on every change.
        settingManager.Changed += _ => OnPropertyChanged(nameof(StockName));

        _updates = updates;
        _localization = localization;
        _themes = themes;
        // assigning the backing fields directly skips the generated change handlers, so startup
        // does not save the settings; the theme is applied explicitly below instead.
        _theme = settingManager.Settings.General.Theme;
        _language = settingManager.Settings.General.Language;
        _themes.Apply(_theme);

        // fire-and-forget, so the constructor returns before the check finishes.
        _ = CheckVersionAsync();
    }

    private async Task CheckVersionAsync()
    {
        _pending = await _updates.CheckAsync(System.Threading.CancellationToken.None);
        UpdateAvailable = _pending != null;
        // the status is chosen in order: no update, then a disabled version, then an available
        // version.
        VersionStatus = _pending == null ? "You are on the latest version"
            : _pending.Disabled ? "This version is switched off"
            : "Update available: " + _pending.Version;

        // the update starts on its own once the app is ready - no manual install needed
        if (_pending != null)
        {
            await _lifetime.Ready;
            await Install();
        }
    }

    /// <summary>
    /// downloads and runs the newer version; the app exits when the update window confirms it.
    /// </summary>
    [RelayCommand]
    private async Task Install()
    {
        // the command can run before any check has found an update, in which case it does nothing.
        if (_pending == null)
            return;

        if (await _windows.ShowUpdate(_pending))
            _lifetime.Exit();
    }

    [ObservableProperty] private AppTheme _theme;
    [ObservableProperty] private bool _updateAvailable;
    [ObservableProperty] private AppLanguage _language;

    partial void OnThemeChanged(AppTheme value)
    {
        // each change saves only the general settings section and then applies the new value.
        _settingManager.Settings.General.Theme = value;
        _settingManager.Save(AppSettingType.General);
        _themes.Apply(value);
    }

    partial void OnLanguageChanged(AppLanguage value)
    {
        if (_settingManager == null)
            return;

        _settingManager.Settings.General.Language = value;
        _settingManager.Save(AppSettingType.General);
        _localization.Language = value;
    }
}
