/*
 * View model for the connection window that holds the theme, the language and the update status.
 * The constructor seeds theme and language from the saved settings, applies the theme and starts
 * an update check without awaiting it. If that check finds an update, it waits for App.Ready and
 * then shows the update dialog through the same Install command the view can bind to. Theme and
 * language changes are written back to the settings and saved at once.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Settings;
using GalmeLia.App.Updates;
using GalmeLia.App.Types;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews
{
    public partial class ConnectionViewModel : ObservableObject
    {
        private readonly ISettingManager? _settingManager;
        private readonly IUpdateService? _updates;
        private readonly ILocalization? _localization;
        private UpdateInfo? _pending;

        [ObservableProperty] private AppTheme _theme;
        [ObservableProperty] private string _versionStatus = Loc.T("Connect_CheckingUpdates");
        [ObservableProperty] private bool _updateAvailable;
        [ObservableProperty] private AppLanguage _language;

        public string StockName => AppTypes.StockBrand.Name(_settingManager?.Settings.LastStock);

        /// <summary>
        /// With this constructor no services are set and no update check starts.
        /// </summary>
        public ConnectionViewModel() { }

        public ConnectionViewModel(ISettingManager settingManager, IUpdateService updates, ILocalization localization)
        {
            _settingManager = settingManager;
            // Raises StockName again whenever the settings change, so the bound brand name
            // refreshes.
            settingManager.Changed += () => OnPropertyChanged(nameof(StockName));
            _updates = updates;
            _localization = localization;
            // Sets the backing fields directly, so the change handlers do not run and resave
            // during construction.
            _theme = settingManager.Settings.Theme;
            _language = settingManager.Settings.Language;
            App.SetTheme(_theme);
            // Not awaited, so the constructor returns at once while the check runs.
            _ = CheckVersionAsync();
        }

        private async Task CheckVersionAsync()
        {
            _pending = await _updates!.CheckAsync();
            UpdateAvailable = _pending != null;
            // Disabled takes precedence: a pending update with Disabled set shows the switched-off
            // text instead of its version.
            VersionStatus = _pending != null
                ? _pending.Disabled ? "This version is switched off" : $"Update available: {_pending.Version}"
                : "You are on the latest version";

            if (_pending != null)
            {
                // The dialog is shown only after the app signals it is ready.
                await App.Ready;
                await Install();
            }
        }

        [RelayCommand]
        private async Task Install()
        {
            // With no pending update the command does nothing.
            if (_pending == null) return;
            await App.ShowUpdateDialog(_pending);
        }

        partial void OnThemeChanged(AppTheme value)
        {
            _settingManager!.Settings.Theme = value;
            _settingManager.Save();
            App.SetTheme(value);
        }

        partial void OnLanguageChanged(AppLanguage value)
        {
            if (_settingManager == null) return;
            _settingManager.Settings.Language = value;
            _settingManager.Save();
            _localization!.Language = value;
        }
    }
}
