/*
 * One log flag, off by default, under the Logging setting type.
 */
namespace GalmeLia.App.Settings.Logging;

public sealed class LogSetting : SettingBase
{
    public bool WriteLog { get; set; }
    public override AppSettingType Type => AppSettingType.Logging;
}
