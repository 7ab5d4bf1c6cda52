/*
 * Builds compile-time System.Text.Json metadata for saving and loading the dock layout. It covers
 * the dock model interfaces, the app's concrete dock containers, the panels from the main window
 * and the ladder and tennis windows, and lists of dockables and dock windows. The class is partial
 * and has an empty body so that the System.Text.Json source generator can add the type-info
 * members and the default context instance. Any new panel or dock class that should round-trip
 * through this context needs its own JsonSerializable entry here.
 */
using System.Text.Json.Serialization;

namespace Dock.Serializer.SystemTextJson
{
    // Metadata mode makes the generator emit only type contracts, such as properties, constructors
    // and converters, and no fast-path writer code. The serializer then reads and writes through
    // that metadata at run time, honouring options supplied at run time. The object entry gives
    // the context type info for values whose declared type is object.
    [JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
    [JsonSerializable(typeof(Dock.Model.Controls.IDocumentTemplate))]
    [JsonSerializable(typeof(Dock.Model.Controls.IRootDock))]
    [JsonSerializable(typeof(Dock.Model.Controls.IToolTemplate))]
    [JsonSerializable(typeof(Dock.Model.Core.IDock))]
    [JsonSerializable(typeof(Dock.Model.Core.IDockWindow))]
    [JsonSerializable(typeof(Dock.Model.Core.IDockable))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksDockWindow))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksDocumentDock))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksProportionalDock))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksRootDock))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksSplitter))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksToolDock))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.ChartPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.EventsPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.LogPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.OrdersPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.PropertiesPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.ScannerPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.TasksPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Docks.Panels.WorkersPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))]
    [JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))]
    [JsonSerializable(typeof(System.Collections.Generic.IList<Dock.Model.Core.IDockWindow>))]
    [JsonSerializable(typeof(System.Collections.Generic.IList<Dock.Model.Core.IDockable>))]
    [JsonSerializable(typeof(object))]
    internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
    {
    }
}
