/*
 * Drives the settings window's view model, closes it, and checks that a fresh SettingManager reads
 * the same values from the files and that a reopened window shows them; a second test runs the
 * Polymarket key's save path against an in-memory ISecretStore. Each changed value is the opposite
 * of the current one, so the test changes something whatever earlier tests left. Shared settings
 * and files are put back in finally because the services are process-wide.
 */
using Avalonia.Headless.XUnit;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Secrets;
using GalmeLia.App.Windows.SettingsWindows;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews;
using GalmeLia.App.Windows.SettingsWindows.SettingsViews.PolymarketViews;
using GalmeLia.Stock;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.SettingsWindows;

public class SettingsWindowTests
{
    [AvaloniaFact]
    public void Changes_made_in_the_window_are_kept_in_the_settings_files()
    {
        var settings = AppHost.Services.GetRequiredService<ISettingManager>().Settings;
        var language = settings.General.Language;
        var depth = settings.Ladder.WeightDepth;
        // Presets are checked for the logged-in venue, else the last used one, else Polymarket;
        // the same key is used when restoring them.
        var stock = AppHost.Services.GetRequiredService<IStockSession>().LoggedInTo
                    ?? settings.General.LastStock ?? StockType.Polymarket;
        var presets = settings.Stakes.Stocks.GetValueOrDefault(stock)?.Presets;

        var window = new SettingsWindow();
        window.Show();
        var vm = Assert.IsType<SettingsViewModel>(window.DataContext);
        var sound = vm.Sounds.Items[0];
        var soundOn = !sound.IsEnabled;
        var traded = !vm.Ladder.ShowTraded;
        var writeLog = !vm.Diagnostics.WriteLog;
        var mine = !vm.Diagnostics.TelemetryMine;
        try
        {
            vm.General.SelectedLanguage = vm.General.Languages.First(l => l.Value == AppLanguage.Italian);
            sound.IsEnabled = soundOn;
            sound.PreviewCommand.Execute(null); // silent where no player exists
            vm.Ladder.SelectedDepth = vm.Ladder.Depths.First(d => d.Value == 16);
            vm.Ladder.ShowTraded = traded;
            // A non-numeric word in the stakes text sets the error flag; only the valid text that
            // follows is expected in the files.
            vm.Ladder.Stakes = "2 five 10";
            Assert.True(vm.Ladder.HasStakesError);
            vm.Ladder.Stakes = "2 5 10";
            Assert.False(vm.Ladder.HasStakesError);
            vm.Diagnostics.WriteLog = writeLog;
            vm.Diagnostics.TelemetryMine = mine;
            Assert.Equal(AppLanguage.Italian, Loc.Instance.Language);
            // The files are read back only after the window closes, so what a new start sees is
            // whatever has been written by then.
            window.Close();

            // a fresh manager reads the files, as the next start does
            var files = new SettingManager().Settings;
            Assert.Equal(AppLanguage.Italian, files.General.Language);
            Assert.Equal(soundOn, files.Audio.Events[sound.Definition.Sound].Enabled);
            Assert.Equal(16, files.Ladder.WeightDepth);
            Assert.Equal(traded, files.Ladder.ShowTraded);
            Assert.Equal([2m, 5m, 10m], files.Stakes.Stocks[stock].Presets!);
            Assert.Equal(writeLog, files.Logging.WriteLog);
            Assert.Equal(mine, files.Telemetry.Mine);

            var again = new SettingsWindow();
            again.Show();
            var reopened = Assert.IsType<SettingsViewModel>(again.DataContext);
            Assert.Equal(AppLanguage.Italian, reopened.General.SelectedLanguage.Value);
            Assert.Equal(16, reopened.Ladder.SelectedDepth.Value);
            // Saved presets come back with three spaces between values, not in the form they were
            // typed.
            Assert.Equal("2   5   10", reopened.Ladder.Stakes);
            again.Close();
        }
        finally
        {
            // leave the shared settings as they were for the other tests
            vm.General.SelectedLanguage = vm.General.Languages.First(l => l.Value == language);
            sound.IsEnabled = !soundOn;
            vm.Ladder.ShowTraded = !traded;
            vm.Diagnostics.WriteLog = !writeLog;
            vm.Diagnostics.TelemetryMine = !mine;
            // WeightDepth and the presets are restored on the settings object and written by
            // SaveAll, while the other values go back through the view model.
            settings.Ladder.WeightDepth = depth;
            settings.Stakes.Stocks[stock].Presets = presets;
            AppHost.Services.GetRequiredService<ISettingManager>().SaveAll();
        }
    }

    [AvaloniaFact]
    public void The_relayer_key_is_stored_and_a_blank_one_refused()
    {
        var store = new MemoryStore();
        var vm = new PolymarketSettingsViewModel(store,
            AppHost.Services.GetRequiredService<IStockSession>(), NLog.LogManager.GetLogger("Test"));

        // Surrounding spaces are trimmed before storing; a whitespace-only key then sets IsInvalid
        // and leaves the stored value as it was.
        vm.KeyText = "  standin-relayer-key ";
        vm.SaveCommand.Execute(null);
        Assert.False(vm.IsInvalid);
        Assert.True(vm.IsStored);
        Assert.Equal("standin-relayer-key", store.Load(PolymarketSettingsViewModel.Account));

        vm.KeyText = "   ";
        vm.SaveCommand.Execute(null);
        Assert.True(vm.IsInvalid);
        Assert.Equal("standin-relayer-key", store.Load(PolymarketSettingsViewModel.Account));
    }

    /// <summary>An OS keyring stand-in (this machine has none).</summary>
    private sealed class MemoryStore : ISecretStore
    {
        /// <summary>
        /// Keyed by account: Save overwrites an existing entry and Load gives null for an unknown
        /// account.
        /// </summary>
        private readonly Dictionary<string, string> _items = new();
        public bool IsAvailable => true;
        public void Save(string account, string secret) => _items[account] = secret;
        public string? Load(string account) => _items.GetValueOrDefault(account);
        public void Delete(string account) => _items.Remove(account);
        public void Clear() => _items.Clear();
    }
}
