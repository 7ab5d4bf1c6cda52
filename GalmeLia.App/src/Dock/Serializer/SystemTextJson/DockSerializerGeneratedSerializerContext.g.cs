namespace Dock.Serializer.SystemTextJson
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Reflection;
    using global::System.Runtime.CompilerServices;
    using global::System.Text.Encodings.Web;
    using global::System.Text.Json;
    using global::System.Text.Json.Serialization;
    using global::System.Text.Json.Serialization.Metadata;

    internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext
    {
        private JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel>? _TennisTradesPanel;
        public JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel> TennisTradesPanel => _TennisTradesPanel ?? (_TennisTradesPanel = (JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel)));
        private JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel> Create_TennisTradesPanel(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel>(options, out JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel> objectInfo = new()
                {
                    ObjectCreator = static () => new global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => TennisTradesPanelPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, binder: null, Array.Empty<Type>(), modifiers: null),
                    SerializeHandler = null,
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
