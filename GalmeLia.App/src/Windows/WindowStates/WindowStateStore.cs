/*
 * Persists per-window settings as one JSON file per name under the user's application-data folder.
 * Save and Restore log I/O or parse failures instead of throwing, returning null or writing
 * nothing.
 */
using System.Text.Json;
using System.Linq;
using Avalonia.Controls;
using GalmeLia.App.Managers.Settings;

namespace GalmeLia.App.Windows.WindowStates;

public static class WindowStateStore
{
    public static int GetScreenIndex(Window window)
    {
        // Matches on the window's top-left position, so a window straddling screens counts where
        // its corner lies; no match yields index 0.
        var screen = window.Screens.All.FirstOrDefault(s => s.Bounds.Contains(window.Position));
        return screen == null ? 0 : window.Screens.All.ToList().IndexOf(screen);
    }

    public static void Save(Window window, string name, WindowSettings setting)
    {
        // Maximized or minimized windows are not saved, keeping the last normal-state geometry on
        // disk.
        if (window.WindowState != WindowState.Normal)
            return;

        try
        {
            Directory.CreateDirectory(ConfigDir);

            var json = JsonSerializer.Serialize(setting, AppJsonContext.Default.WindowSettings);

            File.WriteAllText(Path.Combine(ConfigDir, $"{name}.json"), json);
        }
        catch (Exception ex)
        {
            Program.Logger.Error(ex, $"[WSS][Save]");
        }
    }

    public static WindowSettings? Restore(Window window, string name)
    {
        var path = Path.Combine(ConfigDir, $"{name}.json");

        if (!File.Exists(path))
            return null;

        try
        {
            var setting = JsonSerializer.Deserialize(File.ReadAllText(path), AppJsonContext.Default.WindowSettings);
            // A JSON literal null deserializes to null and falls through to the null return.
            if (setting != null)
                return setting;
        }
        catch (Exception ex)
        {
            Program.Logger.Error(ex, $"[WSS][Restore]");
        }

        return null;
    }

    private static readonly string ConfigDir =
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
            "GalmeLia.App",
            "WindowStates"
        );
}
