/*
 * Declares the app theme choices and a settings contract that exposes the settings, saves them and
 * raises a change event.
 */
namespace GalmeLia.App.Settings;

public enum AppTheme
{
    Light,
    Dark
}

public interface ISettingManager
{
    AppSettings Settings { get; }
    void Save();
    event Action? Changed;
}
