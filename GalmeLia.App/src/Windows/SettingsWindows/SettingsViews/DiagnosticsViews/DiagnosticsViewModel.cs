using System.Diagnostics;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Logging;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Telemetry;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.DiagnosticsViews;

/// <summary>
/// Diagnostics tab — the opt-ins for anonymous crash/usage telemetry, the
/// private local log and the local session log. The setting is the same
/// telemetry setting the telemetry service reads, so a change here applies
/// with no restart; each is kept in its settings file.
/// </summary>
public partial class DiagnosticsViewModel : ObservableObject
{
    private readonly ISettingManager _settings;
    private readonly ITelemetry _telemetry;
    private bool _loading;

    /// <summary>
    /// The stored values are assigned while loading, so the On…Changed handlers neither save nor
    /// apply them again.
    /// </summary>
    public DiagnosticsViewModel(ISettingManager settings, ITelemetry telemetry)
    {
        _settings = settings;
        _telemetry = telemetry;
        _loading = true;
        TelemetryOn = telemetry.Enabled;
        TelemetryMine = settings.Settings.Telemetry.Mine;   // private, local-only, never synced
        WriteLog = settings.Settings.Logging.WriteLog;
        _loading = false;
    }

    /// <summary>
    /// Opt-in anonymous error/usage reports. Flips <c>State.Telemetry</c> —
    /// the same flag the bot runtime reads — then (de)activates the provider;
    /// no restart, and the choice survives every update. OFF is the safe
    /// default, so Sentry opens nothing connection-wise unless switched on.
    /// </summary>
    [ObservableProperty]
    public partial bool TelemetryOn { get; set; }

    /// <summary>
    /// Collect my games to my PRIVATE, local-only log. No anonymous API
    /// report, no Sentry. Always available regardless of Telemetry.
    /// </summary>
    [ObservableProperty]
    public partial bool TelemetryMine { get; set; }

    /// <summary>
    /// Local session log. OFF by default; opt-in only, and the file lives in
    /// the local <c>Logs/</c> folder and is never uploaded. Applies at once
    /// when logging is already set up, otherwise on the next app launch.
    /// </summary>
    [ObservableProperty]
    public partial bool WriteLog { get; set; }

    [ObservableProperty]
    public partial string? Status { get; set; }

    /// <summary>
    /// The telemetry service saves the flag and stops or resumes sending at once.
    /// </summary>
    partial void OnTelemetryOnChanged(bool value)
    {
        if (_loading) return;
        _telemetry.Enabled = value;        // saved; no restart, consent recorded
        // The anonymous API report listens on the same opt-in, so it follows.
        GalmeLia.Net.Api.UsageApi.Instance.SetEnabled(value);
    }

    /// <summary>
    /// Kept in the telemetry settings file; the telemetry batches carry it.
    /// </summary>
    partial void OnTelemetryMineChanged(bool value)
    {
        // Private, local-only.
        if (_loading) return;
        _settings.Settings.Telemetry.Mine = value;
        _settings.Save(AppSettingType.Telemetry);
    }

    partial void OnWriteLogChanged(bool value)
    {
        // The value is saved first, so the next launch uses it even when the logger cannot
        // be set up now.
        if (_loading) return;
        _settings.Settings.Logging.WriteLog = value;
        _settings.Save(AppSettingType.Logging);
        // Apply immediately (the logger attaches live, no restart).
        LogSetup.Apply(value);
    }

    /// <summary>Open the local log folders in the platform file manager —
    /// where the opt-in session log is written. The folder is created on
    /// demand so the button always does something. Never calls the network.</summary>
    [RelayCommand]
    public void OpenFolder()
    {
        try
        {
            var dir = LogSetup.Folder;
            // Also creates any missing parent folders, so the root opened below exists. An
            // existing folder is left as it is.
            Directory.CreateDirectory(dir);
            // The root is opened, not the Logs folder itself.
            OpenFolder(Path.GetDirectoryName(dir)!);    // logs: root/logs
        }
        catch (Exception ex)
        {
            // Failures from creating the folder or starting the file manager appear as the status
            // text instead of being thrown.
            Status = Loc.T("Diagnostics_Error_OpenFolder", ex.Message);
        }
    }

    /// <summary>Shared launcher so local commands open a folder the same way
    /// per OS, without a third-party dependency.</summary>
    private static void OpenFolder(string path)
    {
        // The path is quoted so that one with spaces stays a single argument. Any OS other than
        // Windows or macOS uses xdg-open.
        if (OperatingSystem.IsWindows())
            Process.Start(new ProcessStartInfo("explorer.exe", $"\"{path}\"") { UseShellExecute = false });
        else if (OperatingSystem.IsMacOS())
            Process.Start(new ProcessStartInfo("open", $"\"{path}\"") { UseShellExecute = false });
        else
            Process.Start(new ProcessStartInfo("xdg-open", $"\"{path}\"") { UseShellExecute = false });
    }
}
