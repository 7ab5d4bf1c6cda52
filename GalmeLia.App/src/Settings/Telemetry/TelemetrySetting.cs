/*
 * Telemetry is on by default; InstallId stays null until assigned and ReportedCrashes starts as an
 * empty string map.
 */
using System.Collections.Generic;

namespace GalmeLia.App.Settings.Telemetry;

public sealed class TelemetrySetting : SettingBase
{
    public bool On { get; set; } = true;

    public string? InstallId { get; set; }

    public bool Mine { get; set; }

    public Dictionary<string, string> ReportedCrashes { get; set; } = new();

    public override AppSettingType Type => AppSettingType.Telemetry;
}
