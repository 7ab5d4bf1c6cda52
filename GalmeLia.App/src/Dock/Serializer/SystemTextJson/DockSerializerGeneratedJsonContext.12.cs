/*
 * Declares a System.Text.Json source-generated serializer context covering the dock layout model:
 * the Dock interfaces, lists of dockables and dock windows, the app's concrete dock, splitter and
 * window classes, and each panel type, including those from the ladder and tennis windows. The
 * class body is empty because the source generator fills in this partial class at build time.
 * Serializer calls that are given this context read the generated type metadata instead of
 * inspecting the types by reflection at runtime.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Dock.Model.Controls;
using Dock.Model.Core;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;

namespace Dock.Serializer.SystemTextJson
{
    // Metadata mode generates only the type descriptions that the serializer walks, not fast-path
    // write code. A type missing from this list gets no metadata in this context, so each new
    // panel or dock class needs its own entry.
    [JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
    [JsonSerializable(typeof(IList<IDockable>))]
    [JsonSerializable(typeof(IList<IDockWindow>))]
    [JsonSerializable(typeof(object))]
    [JsonSerializable(typeof(DocksDocumentDock))]
    [JsonSerializable(typeof(DocksToolDock))]
    [JsonSerializable(typeof(DocksRootDock))]
    [JsonSerializable(typeof(DocksProportionalDock))]
    [JsonSerializable(typeof(DocksDockWindow))]
    [JsonSerializable(typeof(IDockWindow))]
    [JsonSerializable(typeof(IDockable))]
    [JsonSerializable(typeof(IDock))]
    [JsonSerializable(typeof(IRootDock))]
    [JsonSerializable(typeof(IDocumentTemplate))]
    [JsonSerializable(typeof(IToolTemplate))]
    [JsonSerializable(typeof(DocksSplitter))]
    [JsonSerializable(typeof(EventsPanel))]
    [JsonSerializable(typeof(ScannerPanel))]
    [JsonSerializable(typeof(OrdersPanel))]
    [JsonSerializable(typeof(WorkersPanel))]
    [JsonSerializable(typeof(LogPanel))]
    [JsonSerializable(typeof(ChartPanel))]
    [JsonSerializable(typeof(LadderBoardPanel))]
    [JsonSerializable(typeof(LadderChartPanel))]
    [JsonSerializable(typeof(LadderMarketPanel))]
    [JsonSerializable(typeof(PropertiesPanel))]
    [JsonSerializable(typeof(TasksPanel))]
    // Tennis Window Panels
    [JsonSerializable(typeof(TennisActionsPanel))]
    [JsonSerializable(typeof(TennisLadderPanel))]
    [JsonSerializable(typeof(TennisChartPanel))]
    [JsonSerializable(typeof(TennisScorePanel))]
    [JsonSerializable(typeof(TennisOrdersPanel))]
    [JsonSerializable(typeof(TennisTradesPanel))]
    [JsonSerializable(typeof(TennisBotPanel))]
    [JsonSerializable(typeof(TennisPointsPanel))]
    internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
    {
    }
}
