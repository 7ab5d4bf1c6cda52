using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Styling;

namespace GalmeLia.Themes;

/// <summary>
/// Feeds Dock's theme brush resources from the app theme. For each of the light and dark variants, every Dock
/// brush key is looked up under its mapped app-theme key, and the values found are collected into a resource
/// dictionary that is installed as the application's theme dictionary for that variant. Keys whose source
/// resource cannot be found are left out.
/// </summary>
public static class DockBrushes
{
    public static void Apply(Application app)
    {
        foreach (var theme in new[] { ThemeVariant.Light, ThemeVariant.Dark })
        {
            // A fresh dictionary per variant keeps Light values from leaking into the Dark
            // dictionary.
            var dictionary = new ResourceDictionary();
            // Several Dock keys share one source key, for example four that all read
            // WindowDefaultBackground, so they receive the same value.
            foreach (var (dockKey, semiKey) in FromSemi)
            {
                // The lookup is made for this variant explicitly, so a Dark value is found even
                // while the app is currently showing Light. Values are read once per call, so
                // later changes to the source resources are only picked up by calling Apply again.
                if (app.TryGetResource(semiKey, theme, out var value))
                {
                    // Keys with no source resource are never written, so the variant dictionary
                    // may hold fewer entries than the map.
                    dictionary[dockKey] = value;
                }
            }
            // This replaces the whole theme dictionary for the variant, so anything already stored
            // there is discarded; it also means calling Apply again rebuilds each variant from
            // scratch rather than adding to it.
            app.Resources.ThemeDictionaries[theme] = dictionary;
        }
    }

    /// <summary>Dock brush key to the app-theme resource key it is read from.</summary>
    private static readonly Dictionary<string, string> FromSemi = new()
    {
        ["DockThemeBackgroundBrush"] = "WindowDefaultBackground",
        ["DockThemeControlBackgroundBrush"] = "SemiColorBackground2",
        ["DockThemeBorderLowBrush"] = "SemiColorBorder",
        ["DockThemeForegroundBrush"] = "SemiColorText1",
        ["DockThemeAccentBrush"] = "Accent.Primary",
        ["DockApplicationAccentBrushLow"] = "SemiColorFill1",
        ["DockApplicationAccentBrushMed"] = "SemiColorFill0",
        ["DockApplicationAccentBrushHigh"] = "SemiColorFill2",
        ["DockApplicationAccentBrushIndicator"] = "Accent.Primary",
        ["DockApplicationAccentForegroundBrush"] = "SemiColorText0",
        ["DockSurfaceWorkbenchBrush"] = "Card.Background",
        ["DockSurfaceSidebarBrush"] = "WindowDefaultBackground",
        ["DockSurfacePanelBrush"] = "WindowDefaultBackground",
        ["DockSurfaceEditorBrush"] = "WindowDefaultBackground",
        ["DockSurfaceHeaderBrush"] = "Card.Background",
        ["DockSurfaceHeaderActiveBrush"] = "Card.Background",
        ["DockBorderSubtleBrush"] = "SemiColorBorder",
        ["DockBorderStrongBrush"] = "SemiColorBorder",
        ["DockSeparatorBrush"] = "SemiColorBorder",
        ["DockDocumentContentBorderBrush"] = "SemiColorBorder",
        ["DockSplitterIdleBrush"] = "Card.Background",
        ["DockSplitterHoverBrush"] = "Accent.Primary",
        ["DockSplitterDragBrush"] = "Accent.Active",
        ["DockTabHoverBackgroundBrush"] = "SemiColorFill0",
        ["DockTabActiveBackgroundBrush"] = "SemiColorFill1",
        ["DockTabForegroundBrush"] = "SemiColorText1",
        ["DockTabSelectedForegroundBrush"] = "SemiColorText0",
        ["DockTabActiveForegroundBrush"] = "SemiColorText0",
        ["DockTabCloseHoverBackgroundBrush"] = "SemiColorFill2",
        ["DockDocumentTabSelectedForegroundBrush"] = "SemiColorText0",
        ["DockDocumentTabPointerOverForegroundBrush"] = "SemiColorText0",
        ["DockDocumentTabCloseSelectedForegroundBrush"] = "SemiColorText0",
        ["DockDocumentTabClosePointerOverForegroundBrush"] = "SemiColorText0",
        ["DockTargetIndicatorBrush"] = "Accent.Primary",
        ["DockChromeButtonHoverBackgroundBrush"] = "SemiColorFill0",
        ["DockChromeButtonPressedBackgroundBrush"] = "SemiColorFill1",
        ["DockChromeButtonDangerHoverBrush"] = "SemiColorDanger",
        ["DockToolChromeIconBrush"] = "SemiColorText2",
        ["DockChromeButtonForegroundBrush"] = "SemiColorText2",
        ["DockWindowChromeForegroundBrush"] = "SemiColorText1",
    };
}
