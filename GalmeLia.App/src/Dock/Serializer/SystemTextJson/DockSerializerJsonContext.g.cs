using Dock.Model.Controls;
using Dock.Model.Core;
using Dock.Serializer.SystemTextJson;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.TennisWindows.Panels;
using GalmeLia.App.Windows.LadderWindows.Panels;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dock.Serializer.SystemTextJson;

[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
[JsonSerializable(typeof(IDocumentTemplate))]
[JsonSerializable(typeof(IRootDock))]
[JsonSerializable(typeof(IToolTemplate))]
[JsonSerializable(typeof(IDock))]
[JsonSerializable(typeof(IDockWindow))]
[JsonSerializable(typeof(IList<IDockWindow>))]
[JsonSerializable(typeof(IDockable))]
[JsonSerializable(typeof(IList<IDockable>))]
[JsonSerializable(typeof(object))]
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
internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
{
    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksProportionalDock> _DocksProportionalDock;

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksProportionalDock> DocksProportionalDock
    {
        get => _DocksProportionalDock ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksProportionalDock>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksProportionalDock> Create_DocksProportionalDock(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Docks.Layout.DocksProportionalDock>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksProportionalDock> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::GalmeLia.App.Docks.Layout.DocksProportionalDock> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::GalmeLia.App.Docks.Layout.DocksProportionalDock>
            {
                ObjectCreator = static () => new global::GalmeLia.App.Docks.Layout.DocksProportionalDock(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => DocksProportionalDockPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                SerializeHandler = null
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
