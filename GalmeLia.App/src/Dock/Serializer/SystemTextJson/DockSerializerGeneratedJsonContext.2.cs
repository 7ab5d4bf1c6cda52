/*
 * Supplies compile-time System.Text.Json metadata for the dock layout's interfaces, the
 * application's dock and panel classes, and the window and dockable lists. Serializing the layout
 * tree through this context uses that generated metadata instead of discovering types by
 * reflection at runtime.
 */
namespace Dock.Serializer.SystemTextJson;

using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Dock.Model.Controls;
using Dock.Model.Core;

// Metadata mode generates only type metadata, not fast-path writer code, so serialization still
// runs the serializer's normal logic. A panel or dock class must be listed here, or reachable from
// a listed type, for this context to supply its metadata; the source generator completes the
// partial class.
[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
[JsonSerializable(typeof(IDocumentTemplate))]
[JsonSerializable(typeof(IRootDock))]
[JsonSerializable(typeof(IToolTemplate))]
[JsonSerializable(typeof(IDock))]
[JsonSerializable(typeof(IDockWindow))]
[JsonSerializable(typeof(IDockable))]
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
