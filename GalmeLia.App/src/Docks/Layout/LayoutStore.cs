using System.Text.Json.Serialization.Metadata;
using Dock.Model.Controls;
using Dock.Model.Core;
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
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
            "GalmeLia.App.Docks", fileName);
    }

    private const string DocksFile = "layout.json";

    public string FilePath { get; }

    /// <summary>
    /// The generated serializer, without the Owner back-links: InitLayout sets them again, and
    /// written out they loop, since this serializer restarts its reference tracking for every
    /// item of a list.
    /// </summary>
    private readonly DockSerializer _serializer = new(new DockSystemTextJsonResolver().WithAddedModifier(WithoutOwner));

    private static void WithoutOwner(JsonTypeInfo info)
    {
        for (var i = info.Properties.Count - 1; i >= 0; i--)
        {
            if (info.Properties[i].Name == nameof(IDockable.Owner))
                info.Properties.RemoveAt(i);
        }
    }

    /// <summary>
    /// The same reading also gives a dock's active, default and focused dockable as copies of
    /// its visible ones: each is pointed back at the visible dockable with its id.
    /// </summary>
    private static void Relink(IDockable dockable)
    {
        if (dockable is not IDock { VisibleDockables: { } visible } dock)
            return;

        IDockable? Visible(IDockable? copy) =>
            copy is null ? null : visible.FirstOrDefault(d => d.Id == copy.Id) ?? copy;

        dock.ActiveDockable = Visible(dock.ActiveDockable);
        dock.DefaultDockable = Visible(dock.DefaultDockable);
        dock.FocusedDockable = Visible(dock.FocusedDockable);
        foreach (var child in visible)
            Relink(child);
    }

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public IRootDock? Load()
    {
        // No saved file returns null, and the caller then has to build the default layout.
        if (!File.Exists(FilePath))
            return null;

        try
        {
            var root = _serializer.Deserialize<IRootDock>(File.ReadAllText(FilePath));
            if (root is not null)
                Relink(root);
            return root;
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
