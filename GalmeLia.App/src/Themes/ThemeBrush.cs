using Avalonia;
using Avalonia.Media;

namespace GalmeLia.App.Themes;

/// <summary>
/// Resolves a theme resource to a brush, falling back to transparent.
/// </summary>
public static class ThemeBrush
{
    public static IBrush Get(string key)
    {
        // No running application, a missing key or a non-brush value all fall through to
        // transparent.
        if (Application.Current is { } app
            && app.TryGetResource(key, app.ActualThemeVariant, out var value)
            && value is IBrush brush)
            return brush;
        return Brushes.Transparent;
    }
}
