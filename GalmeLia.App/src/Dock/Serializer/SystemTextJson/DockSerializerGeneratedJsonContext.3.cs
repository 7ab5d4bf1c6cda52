namespace Dock.Serializer.SystemTextJson;

using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;

/// <summary>
/// AOT-safe JSON context for <see cref="DockSerializer"/>.
/// Includes all concrete docks and dockables so AOT trimming
/// and native compilation can serialize layout DTOs without reflection.
/// </summary>
[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
[JsonSerializable(typeof(global::Dock.Model.Controls.IDocumentTemplate))]
[JsonSerializable(typeof(global::Dock.Model.Controls.IRootDock))]
[JsonSerializable(typeof(global::Dock.Model.Controls.IToolTemplate))]
[JsonSerializable(typeof(global::Dock.Model.Core.IDock))]
[JsonSerializable(typeof(global::Dock.Model.Core.IDockWindow))]
[JsonSerializable(typeof(global::Dock.Model.Core.IDockable))]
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
[JsonSerializable(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockWindow>))]
[JsonSerializable(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>))]
[JsonSerializable(typeof(object))]
sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
{
}
