/*
 * Supplies System.Text.Json metadata for TennisLadderPanel within a partial serializer context.
 * The public property asks Options for the type info once and caches it, and
 * Create_TennisLadderPanel builds that info from options. It prefers a registered runtime custom
 * converter; otherwise it describes the panel as an object made through its parameterless
 * constructor, with properties from TennisLadderPanelPropInit.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using GalmeLia.App.Windows.TennisWindows.Panels;

namespace Dock.Serializer.SystemTextJson;

internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// The ??= stores the first lookup in _TennisLadderPanel, so later reads skip
    /// Options.GetTypeInfo.
    /// </summary>
    public JsonTypeInfo<TennisLadderPanel> TennisLadderPanel => _TennisLadderPanel ??= (JsonTypeInfo<TennisLadderPanel>)Options.GetTypeInfo(typeof(TennisLadderPanel));

    private JsonTypeInfo<TennisLadderPanel> Create_TennisLadderPanel(JsonSerializerOptions options)
    {
        // When options carry a custom converter for this type, that type info is used and the
        // object metadata below is not built.
        if (!TryGetTypeInfoForRuntimeCustomConverter<TennisLadderPanel>(options, out JsonTypeInfo<TennisLadderPanel>? jsonTypeInfo))
        {
            // Instances are made with the parameterless constructor and then filled through
            // property metadata; a null SerializeHandler means writing also goes through that
            // metadata.
            JsonObjectInfoValues<TennisLadderPanel> objectInfo = new()
            {
                ObjectCreator = () => new TennisLadderPanel()
                ,
                ObjectWithParameterizedConstructorCreator = null
                ,
                PropertyMetadataInitializer = _ => TennisLadderPanelPropInit(options),
                ConstructorParameterMetadataInitializer = null
                ,
                ConstructorAttributeProviderFactory = () => typeof(TennisLadderPanel).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, System.Array.Empty<Type>(), null)
                ,
                SerializeHandler = null
            }
            ;
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<TennisLadderPanel>(options, objectInfo);
            // Leaving NumberHandling at default applies no type-level number handling to this
            // panel.
            jsonTypeInfo.NumberHandling = default;
        }
        // Set on both paths, so either kind of info records this context as its resolver.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
