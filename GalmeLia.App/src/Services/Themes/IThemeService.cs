/*
 * Applies the chosen light or dark theme to the program.
 */
using GalmeLia.App.Settings.General;

namespace GalmeLia.App.Services.Themes;

public interface IThemeService
{
	void Apply(AppTheme theme);
}
