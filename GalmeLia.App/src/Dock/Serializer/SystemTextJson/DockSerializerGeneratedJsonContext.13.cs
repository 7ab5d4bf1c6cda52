/*
 * Declares a compile-time System.Text.Json serializer context for the dock layout, and the source
 * generator emits type metadata for each type listed on the partial class. The list covers the
 * Dock model interfaces, the app's concrete dock, splitter and window classes, the panel classes
 * for the main, ladder and tennis windows, the two dockable and window list types, and object. A
 * layout built from these types can then be read and written from generated metadata rather than
 * found by reflection at runtime.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Dock.Model.Controls;
using Dock.Model.Core;
using Dock.Serializer.SystemTextJson;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;

namespace Dock.Serializer.SystemTextJson;

// Metadata mode makes the generator emit type metadata only, with no fast-path writers, so both
// reading and writing work. A new panel class gets no generated metadata until it has its own
// JsonSerializable line here.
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
// GalmeLia panels (App.Docks.Panels)
[JsonSerializable(typeof(ChartPanel))]
[JsonSerializable(typeof(EventsPanel))]
[JsonSerializable(typeof(LogPanel))]
[JsonSerializable(typeof(OrdersPanel))]
[JsonSerializable(typeof(PropertiesPanel))]
[JsonSerializable(typeof(ScannerPanel))]
[JsonSerializable(typeof(TasksPanel))]
[JsonSerializable(typeof(WorkersPanel))]
// Ladder window panels (App.Windows.LadderWindows.Panels)
[JsonSerializable(typeof(LadderBoardPanel))]
[JsonSerializable(typeof(LadderChartPanel))]
[JsonSerializable(typeof(LadderMarketPanel))]
// Tennis window panels (App.Windows.TennisWindows.Panels)
[JsonSerializable(typeof(TennisActionsPanel))]
[JsonSerializable(typeof(TennisBotPanel))]
[JsonSerializable(typeof(TennisChartPanel))]
[JsonSerializable(typeof(TennisLadderPanel))]
[JsonSerializable(typeof(TennisOrdersPanel))]
[JsonSerializable(typeof(TennisPointsPanel))]
[JsonSerializable(typeof(TennisScorePanel))]
[JsonSerializable(typeof(TennisTradesPanel))]
// Collection types
[JsonSerializable(typeof(IList<IDockable>))]
[JsonSerializable(typeof(IList<IDockWindow>))]
// Object type
[JsonSerializable(typeof(object))]
internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext;
