/*
 * Supplies System.Text.Json metadata for OrdersPanel as part of a partial serializer context. The
 * public property looks the type info up through the context's options and caches it. The factory
 * method builds that info either from a converter registered at runtime or from object metadata
 * that describes construction and properties.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

#pragma warning disable IL2026, IL2070, IL2075, IL2077, IL3050

namespace Dock.Serializer.SystemTextJson;

internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// The ??= caches the first lookup in the backing field, so later reads return the same
    /// instance without asking the options again.
    /// </summary>
    public JsonTypeInfo<global::GalmeLia.App.Docks.Panels.OrdersPanel> OrdersPanel => _OrdersPanel ??= (JsonTypeInfo<global::GalmeLia.App.Docks.Panels.OrdersPanel>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel));

    private JsonTypeInfo<global::GalmeLia.App.Docks.Panels.OrdersPanel> Create_OrdersPanel(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Docks.Panels.OrdersPanel>(options, out JsonTypeInfo<global::GalmeLia.App.Docks.Panels.OrdersPanel> jsonTypeInfo))
        {
            // Only reached when no runtime converter handles the type; instances come from the
            // parameterless constructor, and OrdersPanelPropInit supplies property metadata when
            // first needed.
            JsonObjectInfoValues<global::GalmeLia.App.Docks.Panels.OrdersPanel> objectInfo = new()
            {
                ObjectCreator = static () => new global::GalmeLia.App.Docks.Panels.OrdersPanel(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => OrdersPanelPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                SerializeHandler = null
            };
            // With SerializeHandler left null there is no fast-path writer, so serialization is
            // driven by this metadata.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::GalmeLia.App.Docks.Panels.OrdersPanel>(options, objectInfo);
            // A null value leaves number handling to the options' own setting.
            jsonTypeInfo.NumberHandling = null;
        }
        // Set in both branches, so the converter-based info is also tagged as coming from this
        // context.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
