/*
 * Declares a System.Text.Json source-generated serializer context for the dock layout. The
 * attributes name each type that gets generated metadata: the dock interfaces, the app's concrete
 * dock classes, the panels of the main, ladder and tennis windows, the window and dockable lists,
 * and object. A dockable type left out of this list has no generated metadata in this context, so
 * a new panel needs its own entry.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Dock.Model.Controls;
using Dock.Model.Core;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;

namespace Dock.Serializer.SystemTextJson;

// Metadata mode emits only the type metadata that JsonSerializer reads at run time, without the
// fast-path serialization methods.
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
