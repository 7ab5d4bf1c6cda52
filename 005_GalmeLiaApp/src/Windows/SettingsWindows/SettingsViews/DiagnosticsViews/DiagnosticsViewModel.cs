using System.Diagnostics;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.Engine.Stock.Diagnostics;
using GalmeLia.App.Localization;
using GalmeLia.App.Settings;
using GalmeLia.App.Updates;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.DiagnosticsViews;

/// <summary>
/// Diagnostics tab — the opt-ins for anonymous crash/usage telemetry, the
/// private local log and the local session log. The setting is the same
/// <c>State.Telemetry</c> the bot runtime reads, so a change here is picked
/// up on the next <c>Bot.Reload()</c> with no restart.
/// </summary>
public partial class DiagnosticsViewModel : ObservableObject
{
    /// <summary>
    /// Assigning a stored true here runs the matching On…Changed handler, which saves the state and
    /// starts telemetry or logging again. A false equals the default, so its handler does not run.
    /// </summary>
    public DiagnosticsViewModel()
    {
        CrashLog.Init();         // safe to call more than once

        var settings = SettingsManagement.Instance.State;
        TelemetryOn = settings.Telemetry;
        TelemetryMine = TelMine.LoadMine();   // private, local-only, never synced
        WriteLog = settings.WriteLog;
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
    [NotifyCanExecuteChangedFor(nameof(SaveReportCommand))]
    public partial string? Status { get; set; }

    /// <summary>
    /// The flag is saved before the provider starts or stops, so the stored choice holds even if
    /// Start or Stop throws.
    /// </summary>
    partial void OnTelemetryOnChanged(bool value)
    {
        SettingsManagement.Instance.State.Telemetry = value;
        SettingsManagement.Instance.State.Save();
        if (value) Telemetry.Start();      // no restart; consent recorded
        else Telemetry.Stop();             // stop + flush pending events
        // The anonymous API report listens on the same opt-in, so it follows.
        GalmeLia.Net.Api.UsageApi.Instance.SetEnabled(value);
    }

    /// <summary>
    /// Unlike the other two toggles, nothing is written to State here.
    /// </summary>
    partial void OnTelemetryMineChanged(bool value)
    {
        // Private, local-only.
        Telemetry.SetMine(value);
    }

    partial void OnWriteLogChanged(bool value)
    {
        // The value is saved first, so the next launch uses it even when ApplySetting cannot
        // attach a logger yet.
        SettingsManagement.Instance.State.WriteLog = value;
        SettingsManagement.Instance.State.Save();
        // Apply immediately (the logger attaches live, no restart) if Logging.Setup
        // has already run; otherwise the next launch picks the saved setting up.
        Logging.Logging.ApplySetting(value);
    }

    /// <summary>
    /// Save diagnostic report — builds the FULL report (app, OS, display,
    /// exchanges, integrity, recent Downloads/Moves/Updates/Messages) into an
    /// in-app previewable window where the user can remove sections and redact
    /// names before saving. No network, no exchange connection.
    /// </summary>
    [RelayCommand]
    public void SaveReport()
        => new Windows.DiagnosticWindows.DiagnosticWindow().ShowWindow();

    /// <summary>Open the local log folders in the platform file manager —
    /// where the opt-in session log is written. The folder is created on
    /// demand so the button always does something. Never calls the network.</summary>
    [RelayCommand]
    public void OpenFolder()
    {
        try
        {
            var dir = LocalStore.LogsDir;
            // Also creates any missing parent folders, so the root opened below exists. An
            // existing folder is left as it is.
            Directory.CreateDirectory(dir);
            // The root is opened, not the Logs folder itself.
            OpenFolder(LocalStore.RootDir);    // logs: root/Logs + Downloads/Moves/Updates
        }
        catch (Exception ex)
        {
            // Failures from creating the folder or starting the file manager appear as the status
            // text instead of being thrown.
            Status = Loc.Instance.Format("Diagnostics_Error_OpenFolder", ex.Message);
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
