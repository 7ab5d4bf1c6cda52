/*
 * Declares a System.Text.Json source-generated serializer context for the docking layout model.
 * The model interfaces, the app's concrete dock, splitter and window types, the ladder and tennis
 * panel types, and the dockable and window list types are all registered. The class body is empty
 * because the generator fills in the partial class. A type has metadata from this context only if
 * it is listed here, so a new serializable panel or dock type needs its own attribute.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

using Dock.Model.Controls;
using Dock.Model.Core;

namespace Dock.Serializer.SystemTextJson;

// Metadata mode makes the generator emit only type metadata, with no fast-path writer code.
// Options given to the context at runtime still apply when serializing. Registering object lets
// values typed as object be handled through the context.
[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
[JsonSerializable(typeof(IDocumentTemplate))]
[JsonSerializable(typeof(IRootDock))]
[JsonSerializable(typeof(IToolTemplate))]
[JsonSerializable(typeof(IDock))]
[JsonSerializable(typeof(IDockWindow))]
[JsonSerializable(typeof(IDockable))]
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
[JsonSerializable(typeof(IList<IDockWindow>))]
[JsonSerializable(typeof(IList<IDockable>))]
[JsonSerializable(typeof(object))]
internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
{
}
