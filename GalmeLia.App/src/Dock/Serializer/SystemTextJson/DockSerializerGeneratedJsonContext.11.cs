using Dock.Model.Controls;
using Dock.Model.Core;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;
using System.Collections.Generic;
using System.Text.Json.Serialization;


namespace Dock.Serializer.SystemTextJson
{
    /// <summary>
    /// Represents a json serializer context.
    /// </summary>
    [JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]

    // Docks
    [JsonSerializable(typeof(IDocumentTemplate))]
    [JsonSerializable(typeof(IRootDock))]
    [JsonSerializable(typeof(IToolTemplate))]
    [JsonSerializable(typeof(IDock))]
    [JsonSerializable(typeof(IDockable))]
    [JsonSerializable(typeof(IList<IDockable>))]
    [JsonSerializable(typeof(IDockWindow))]
    [JsonSerializable(typeof(IList<IDockWindow>))]

    [JsonSerializable(typeof(DocksRootDock))]
    [JsonSerializable(typeof(DocksDockWindow))]
    [JsonSerializable(typeof(DocksProportionalDock))]
    [JsonSerializable(typeof(DocksSplitter))]
    [JsonSerializable(typeof(DocksToolDock))]
    [JsonSerializable(typeof(DocksDocumentDock))]

    // Panels
    [JsonSerializable(typeof(ChartPanel))]
    [JsonSerializable(typeof(EventsPanel))]
    [JsonSerializable(typeof(LogPanel))]
    [JsonSerializable(typeof(OrdersPanel))]
    [JsonSerializable(typeof(PropertiesPanel))]
    [JsonSerializable(typeof(WorkersPanel))]
    [JsonSerializable(typeof(TasksPanel))]
    [JsonSerializable(typeof(ScannerPanel))]

    // Tennis
    [JsonSerializable(typeof(TennisActionsPanel))]
    [JsonSerializable(typeof(TennisBotPanel))]
    [JsonSerializable(typeof(TennisChartPanel))]
    [JsonSerializable(typeof(TennisLadderPanel))]
    [JsonSerializable(typeof(TennisOrdersPanel))]
    [JsonSerializable(typeof(TennisPointsPanel))]
    [JsonSerializable(typeof(TennisScorePanel))]
    [JsonSerializable(typeof(TennisTradesPanel))]

    [JsonSerializable(typeof(LadderBoardPanel))]
    [JsonSerializable(typeof(LadderChartPanel))]
    [JsonSerializable(typeof(LadderMarketPanel))]

    // Fallback
    [JsonSerializable(typeof(object))]
    internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
    {
    }
}
