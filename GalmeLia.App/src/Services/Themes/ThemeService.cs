/*
 * Sets the current Avalonia application's theme variant from an AppTheme, and does nothing when no
 * application exists.
 */
using Avalonia;
using Avalonia.Styling;
using GalmeLia.App.Settings.General;

namespace GalmeLia.App.Services.Themes;

public sealed class ThemeService : IThemeService
{
    public void Apply(AppTheme theme)
    {
        Application? application = Application.Current;
        if (application is null)
        {
            return;
        }

        // Any AppTheme other than Dark yields the Light variant.
        application.RequestedThemeVariant = theme switch
        {
            AppTheme.Dark => ThemeVariant.Dark,
            _ => ThemeVariant.Light,
        };
    }
}
