/*
 * Holds the program settings, saves one section or all of them, and reports which section changed.
 */
using GalmeLia.App.Settings;

namespace GalmeLia.App.Managers.Settings;

public interface ISettingManager
{
	AppSetting Settings { get; }

	void Save(AppSettingType name);
	void SaveAll();
	event Action<AppSettingType>? Changed;
}
