using Dock.Model.Controls;
using Dock.Serializer.SystemTextJson;
using NLog;

namespace GalmeLia.App.Docks.Layout;

/// <summary>
/// Remembers where the panels were docked between runs. Works only because the
/// panels and docks keep fixed IDs - without them the layout cannot be restored.
/// </summary>
public sealed class LayoutStore
{
    public LayoutStore()
        : this(DocksFile)
    {
    }

    public LayoutStore(string fileName)
    {
        // Per-user application data folder, in the subfolder "GalmeLia.App.Docks". The default file
        // is layout.json.
        FilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "GalmeLia.App.Docks", fileName);
    }

    private const string DocksFile = "layout.json";

    public string FilePath { get; }

    private readonly DockSerializer _serializer = DockSystemTextJsonGenerated.CreateSerializer();

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public IRootDock? Load()
    {
        // No saved file returns null, and the caller then has to build the default layout.
        if (!File.Exists(FilePath))
            return null;

        try
        {
            return _serializer.Deserialize<IRootDock>(File.ReadAllText(FilePath));
        }
        catch (Exception ex)
        {
            // An unreadable or invalid file is logged and treated like a missing one, so it cannot
            // stop startup.
            Logger.Warn(ex, "[LST][Load] Saved layout could not be read");
            return null;
        }
    }

    public void Save(IRootDock root)
    {
        // The folder may not exist before the first save. Write errors are not caught here.
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        File.WriteAllText(FilePath, _serializer.Serialize(root));
    }

    /// <summary>
    /// Drops the saved layout, so the default one is built on next start.
    /// </summary>
    public void Forget()
    {
        if (File.Exists(FilePath))
            File.Delete(FilePath);
    }
}
