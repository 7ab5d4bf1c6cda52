/*
 * Declares a System.Text.Json source-generation context that gives the dock serializer
 * compile-time metadata for the layout types it reads and writes. The source generator completes
 * the empty partial class at build time, with one metadata entry for each type registered in the
 * attributes below. These cover the Dock model interfaces, this app's concrete dock, window and
 * panel types, and the lists of windows and dockables. Serialization then resolves type
 * information from this context instead of through runtime reflection, so any type the layout
 * graph can contain must be registered here.
 */
namespace Dock.Serializer.SystemTextJson
{
    // Metadata mode makes the generator emit only type metadata and no fast-path serialization
    // code, so converters and options still take part at run time. Interfaces and concrete classes
    // are both registered because a value can be reached through its declared interface type or as
    // its runtime type, and a resolver backed only by this context has no metadata for a type that
    // is missing from the list. The IList entries cover the collection-typed members. The object
    // entry handles object-typed values, which System.Text.Json writes using their runtime type. A
    // new panel or dock class therefore needs its own attribute line added here.
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(GenerationMode = global::System.Text.Json.Serialization.JsonSourceGenerationMode.Metadata)]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Controls.IDocumentTemplate))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Controls.IRootDock))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Controls.IToolTemplate))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Core.IDock))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Core.IDockWindow))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Core.IDockable))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksDockWindow))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksDocumentDock))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksRootDock))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksSplitter))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksToolDock))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.ChartPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.EventsPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.LogPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.PropertiesPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.ScannerPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.TasksPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.WorkersPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockWindow>))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(object))]
    internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
