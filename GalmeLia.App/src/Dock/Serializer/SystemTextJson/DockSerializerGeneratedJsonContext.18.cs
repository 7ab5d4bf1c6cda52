/*
 * Registers the dock layout types with the System.Text.Json source generator so it produces
 * serialization metadata for them. The list covers the Dock model interfaces, the app's concrete
 * dock, window and splitter types, the ladder and tennis window panels, and lists of windows and
 * dockables. The class body stays empty because the generator fills in the partial class.
 */
using Dock.Serializer.SystemTextJson.Converters;
using Dock.Model.Controls;
using Dock.Model.Core;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;
using GalmeLia.App.Docks.Panels;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dock.Serializer.SystemTextJson;

// Metadata mode makes the generator emit only type metadata, which the standard serializer then
// follows at run time. A type gets metadata from this context only if it is listed below, so any
// new panel or dock type that appears in saved layouts needs its own attribute here.
[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
[JsonSerializable(typeof(IRootDock))]
[JsonSerializable(typeof(IDocumentTemplate))]
[JsonSerializable(typeof(IToolTemplate))]
[JsonSerializable(typeof(IDockWindow))]
[JsonSerializable(typeof(IDockable))]
[JsonSerializable(typeof(IDock))]
[JsonSerializable(typeof(DocksDockWindow))]
[JsonSerializable(typeof(DocksDocumentDock))]
[JsonSerializable(typeof(DocksProportionalDock))]
[JsonSerializable(typeof(DocksRootDock))]
[JsonSerializable(typeof(DocksSplitter))]
[JsonSerializable(typeof(DocksToolDock))]
[JsonSerializable(typeof(ChartPanel))]
[JsonSerializable(typeof(EventsPanel))]
[JsonSerializable(typeof(LogPanel))]
[JsonSerializable(typeof(OrdersPanel))]
[JsonSerializable(typeof(PropertiesPanel))]
[JsonSerializable(typeof(ScannerPanel))]
[JsonSerializable(typeof(TasksPanel))]
[JsonSerializable(typeof(WorkersPanel))]
[JsonSerializable(typeof(LadderBoardPanel))]
[JsonSerializable(typeof(LadderChartPanel))]
[JsonSerializable(typeof(LadderMarketPanel))]
[JsonSerializable(typeof(TennisActionsPanel))]
[JsonSerializable(typeof(TennisBotPanel))]
[JsonSerializable(typeof(TennisChartPanel))]
[JsonSerializable(typeof(TennisLadderPanel))]
[JsonSerializable(typeof(TennisOrdersPanel))]
[JsonSerializable(typeof(TennisPointsPanel))]
[JsonSerializable(typeof(TennisScorePanel))]
[JsonSerializable(typeof(TennisTradesPanel))]
[JsonSerializable(typeof(IList<IDockWindow>))]
[JsonSerializable(typeof(IList<IDockable>))]
[JsonSerializable(typeof(object))]
internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
{
}
