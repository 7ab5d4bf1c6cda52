/*
 * Abstract base requiring each setting class to report its AppSettingType.
 */
namespace GalmeLia.App.Settings;

public abstract class SettingBase
{
    public abstract AppSettingType Type { get; }
}
