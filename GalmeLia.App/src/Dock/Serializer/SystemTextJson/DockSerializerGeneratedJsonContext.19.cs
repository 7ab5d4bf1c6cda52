/*
 * Declares a System.Text.Json source-generated serializer context for the dock layout model. Each
 * JsonSerializable attribute asks the generator to emit type metadata for that type, so the
 * context can supply JsonTypeInfo without runtime reflection. The listed types are the concrete
 * layout containers, the app and window panels, the Dock.Model interfaces, lists of dockables and
 * dock windows, and object. The class body is empty because the generator fills in the partial
 * class.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Dock.Model.Controls;
using Dock.Model.Core;

namespace Dock.Serializer.SystemTextJson
{
    // A type that is absent from this list has no generated metadata in this context, so adding a
    // new panel or dock type means adding an attribute here. The Metadata generation mode emits
    // only contract metadata and no fast-path serialization code, so reading and writing go
    // through the serializer's metadata-driven converters.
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
    [JsonSerializable(typeof(IList<IDockable>))]
    [JsonSerializable(typeof(IList<IDockWindow>))]
    [JsonSerializable(typeof(object))]
    [JsonSerializable(typeof(IDock))]
    [JsonSerializable(typeof(IDockWindow))]
    [JsonSerializable(typeof(IDockable))]
    [JsonSerializable(typeof(IDocumentTemplate))]
    [JsonSerializable(typeof(IRootDock))]
    [JsonSerializable(typeof(IToolTemplate))]
    [JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
    internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext;
}
