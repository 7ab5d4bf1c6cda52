/*
 * Lists the two themes the program can apply: light and dark.
 */
namespace GalmeLia.App.Settings.General;

public enum AppTheme
{
	Light,
	Dark
}
