#nullable disable warnings
using System.Text.Json.Serialization;

namespace Dock.Serializer.SystemTextJson
{
    [JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
    [JsonSerializable(typeof(global::Dock.Model.Controls.IDocumentTemplate))]
    [JsonSerializable(typeof(global::Dock.Model.Controls.IRootDock))]
    [JsonSerializable(typeof(global::Dock.Model.Controls.IToolTemplate))]
    [JsonSerializable(typeof(global::Dock.Model.Core.IDock))]
    [JsonSerializable(typeof(global::Dock.Model.Core.IDockWindow))]
    [JsonSerializable(typeof(global::Dock.Model.Core.IDockable))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksDockWindow))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksDocumentDock))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksRootDock))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksSplitter))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksToolDock))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.ChartPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.EventsPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.LogPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.PropertiesPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.ScannerPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.TasksPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.WorkersPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))]
    [JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))]
    [JsonSerializable(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockWindow>))]
    [JsonSerializable(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>))]
    [JsonSerializable(typeof(global::System.Object))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.15.3008")]
    internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        #nullable disable
        #nullable enable annotations
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] EventsPanelPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[45];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Docks.Panels.TablePanel),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Table",
                JsonPropertyName = null
            };
            info0.AttributeProviderFactory =
                static () => default;

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Docks.Panels.TablePanel),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Model",
                JsonPropertyName = null
            };
            info1.AttributeProviderFactory =
                static () => default;

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MdiBounds",
                JsonPropertyName = null
            };
            info2.AttributeProviderFactory =
                static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiBounds", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockRect), global::System.Array.Empty<global::System.Type>(), null);

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockRect>(options, info2);

            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.MdiWindowState>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MdiState",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiState", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.MdiWindowState), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.MdiWindowState>(options, info3);

            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MdiZIndex",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiZIndex", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info4);

            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsOpen",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsOpen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info5);

            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsActive",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsActive", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info6);

            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsSelected",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsSelected", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info7);

            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info8);
            properties[8].IsGetNullable = false;
            properties[8].IsSetNullable = false;

            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Title",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info9);
            properties[9].IsGetNullable = false;
            properties[9].IsSetNullable = false;

            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Context",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(object), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info10);

            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Owner",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info11);

            var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OriginalOwner",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info12);

            var info13 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IFactory>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Factory",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IFactory), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IFactory>(options, info13);

            var info14 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsEmpty",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info14);

            var info15 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsCollapsable",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info15);

            var info16 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Proportion",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info16);

            var info17 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Dock",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockMode), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockMode>(options, info17);

            var info18 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockingState",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockingWindowState), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockingWindowState>(options, info18);

            var info19 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Column",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info19);

            var info20 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Row",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info20);

            var info21 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ColumnSpan",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info21);

            var info22 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "RowSpan",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info22);

            var info23 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsSharedSizeScope",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info23);

            var info24 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CollapsedProportion",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info24);

            var info25 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinWidth",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info25);

            var info26 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxWidth",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info26);

            var info27 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinHeight",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info27);

            var info28 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxHeight",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info28);

            var info29 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanClose",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info29);

            var info30 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanPin",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info30);

            var info31 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "KeepPinnedDockableVisible",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info31);

            var info32 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<global::Dock.Model.Core.PinnedDockDisplayMode>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PinnedDockDisplayModeOverride",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Nullable<global::Dock.Model.Core.PinnedDockDisplayMode>), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<global::Dock.Model.Core.PinnedDockDisplayMode>>(options, info32);

            var info33 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<global::Dock.Model.Core.DockRect>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PinnedBounds",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Nullable<global::Dock.Model.Core.DockRect>), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<global::Dock.Model.Core.DockRect>>(options, info33);

            var info34 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanFloat",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info34);

            var info35 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanDrag",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info35);

            var info36 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanDrop",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info36);

            var info37 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanDockAsDocument",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info37);

            var info38 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockCapabilityOverrides",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockCapabilityOverrides>(options, info38);

            var info39 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsModified",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info39);

            var info40 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockGroup",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info40);

            var info41 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AllowedDockOperations",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockOperationMask>(options, info41);

            var info42 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "AllowedDropOperations",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockOperationMask>(options, info42);

            var info43 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ShowInSelector",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info43);

            var info44 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SelectorTitle",
                JsonPropertyName = null,
                AttributeProviderFactory =
                    static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[44] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info44);

            return properties;
        }
    }
}
#nullable restore
