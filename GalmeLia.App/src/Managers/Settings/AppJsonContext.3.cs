/*
 * Supplies System.Text.Json metadata for three settings classes so the app can read and write them
 * as JSON without reflection-based discovery. Each class follows one pattern: a public property
 * lazily fetches and caches its JsonTypeInfo from Options. A Create_ method builds that info from
 * a creator delegate, a property initializer and a fast serialize handler. The property
 * initializer describes every serializable member with typed getters and setters, while the
 * serialize handler writes members straight to a Utf8JsonWriter. The cached fields and the
 * PropName_ encoded names are shared with the rest of the partial class.
 */
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable IL2026 // Suppress warnings about using JsonSourceGenerationOptions and accessing generated JsonTypeInfo.

namespace GalmeLia.App.Managers.Settings
{
    using global::GalmeLia.App.Localization;
    using global::GalmeLia.App.Settings;
    using global::GalmeLia.App.Settings.Audio;
    using global::GalmeLia.App.Settings.Betfair;
    using global::GalmeLia.App.Settings.Favourites;
    using global::GalmeLia.App.Settings.General;
    using global::GalmeLia.App.Settings.Grid;
    using global::GalmeLia.App.Settings.History;
    using global::GalmeLia.App.Settings.Ladder;
    using global::GalmeLia.App.Settings.Legal;
    using global::GalmeLia.App.Settings.Logging;
    using global::GalmeLia.App.Settings.Markets;
    using global::GalmeLia.App.Settings.Orders;
    using global::GalmeLia.App.Settings.Privacy;
    using global::GalmeLia.App.Settings.Stakes;
    using global::GalmeLia.App.Settings.Telemetry;
    using global::GalmeLia.App.Settings.Windows;
    using global::GalmeLia.App.Windows.WindowStates;
    using global::GalmeLia.Stock;
    using System;
    using System.Reflection;
    using System.Text.Encodings;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    public partial class AppJsonContext : JsonSerializerContext
    {
        /// <summary>
        /// Entry point for GeneralSetting metadata. The first read resolves the info through
        /// Options and stores it in _GeneralSetting, and later reads return the cached instance.
        /// Options.GetTypeInfo routes back to this context, which ends up in Create_GeneralSetting.
        /// </summary>
        public JsonTypeInfo<global::GalmeLia.App.Settings.General.GeneralSetting> GeneralSetting
        {
            // The cast is needed because GetTypeInfo returns the non-generic JsonTypeInfo; the ??=
            // makes the lookup happen at most once per context unless the field is reset to null.
            get => _GeneralSetting ??= (JsonTypeInfo<global::GalmeLia.App.Settings.General.GeneralSetting>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Settings.General.GeneralSetting));
        }

        /// <summary>
        /// Builds GeneralSetting metadata for the given options. A converter registered at run time
        /// for this type takes priority; otherwise an object description is assembled here. Either
        /// way the result is tagged with this context as its resolver.
        /// </summary>
        private JsonTypeInfo<global::GalmeLia.App.Settings.General.GeneralSetting> Create_GeneralSetting(JsonSerializerOptions options)
        {
            // When the options carry a custom converter for GeneralSetting, the helper supplies
            // converter-backed info and the whole object description below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Settings.General.GeneralSetting>(options, out JsonTypeInfo<global::GalmeLia.App.Settings.General.GeneralSetting> jsonTypeInfo))
            {
                // Describes how to build and fill a GeneralSetting. Only the parameterless
                // constructor is used, since both constructor-parameter fields are null, so
                // deserialization creates an empty instance and then assigns members through the
                // property setters.
                JsonObjectInfoValues<global::GalmeLia.App.Settings.General.GeneralSetting> objectInfo = new JsonObjectInfoValues<global::GalmeLia.App.Settings.General.GeneralSetting>
                {
                    // A static lambda avoids a closure per call; deserialization needs a public or
                    // otherwise reachable parameterless constructor.
                    ObjectCreator = static () => new global::GalmeLia.App.Settings.General.GeneralSetting(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => GeneralSettingPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.General.GeneralSetting).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = GeneralSettingSerializeHandler
                };

                // Turns the description into a JsonTypeInfo. Property metadata is built lazily via
                // the initializer, so GeneralSettingPropInit runs only when the serializer first
                // needs the members.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::GalmeLia.App.Settings.General.GeneralSetting>(options, objectInfo);
                // Leaves number handling unset at type level, so the options' own NumberHandling
                // applies to this type.
                jsonTypeInfo.NumberHandling = default;
            }
            // Records this context as the source of the info, whichever branch produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Lists the JSON members of GeneralSetting in a fixed order: Type, Theme, Language,
        /// LastStock, and Type again as declared on SettingBase. Each entry pairs a typed getter
        /// and setter with a lazy reflection lookup for attributes.
        /// </summary>
        private static JsonPropertyInfo[] GeneralSettingPropInit(JsonSerializerOptions options)
        {
            // The size must match the number of entries filled below; adding a member to
            // GeneralSetting means growing this array and adding another info block.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[5];
            // Type as declared on GeneralSetting: virtual, with a getter but no setter, so a Type
            // value in incoming JSON cannot be assigned to the object.
            var info0 = new JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::GalmeLia.App.Settings.General.GeneralSetting),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).Type,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Type",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.General.GeneralSetting).GetProperty("Type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.App.Settings.AppSettingType), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            // Each CreatePropertyInfo call binds the member to the AppSettingType converter taken
            // from the same options.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info0);
            // Theme is read and written through the public property; Converter is null, so the
            // AppTheme converter comes from the options.
            var info1 = new JsonPropertyInfoValues<global::GalmeLia.App.Settings.General.AppTheme>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Settings.General.GeneralSetting),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).Theme,
                Setter = static (obj, value) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).Theme = value,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Theme",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.General.GeneralSetting).GetProperty("Theme", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.App.Settings.General.AppTheme), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.General.AppTheme>(options, info1);
            // Language uses the AppLanguage type from the localization namespace and is assigned
            // through its setter during deserialization.
            var info2 = new JsonPropertyInfoValues<global::GalmeLia.App.Localization.AppLanguage>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Settings.General.GeneralSetting),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).Language,
                Setter = static (obj, value) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).Language = value,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Language",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.General.GeneralSetting).GetProperty("Language", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.App.Localization.AppLanguage), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Localization.AppLanguage>(options, info2);
            // LastStock is a nullable StockType, so the getter and setter carry null through, and
            // a JSON null leaves the property null.
            var info3 = new JsonPropertyInfoValues<global::GalmeLia.Stock.StockType?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Settings.General.GeneralSetting),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).LastStock,
                Setter = static (obj, value) => ((global::GalmeLia.App.Settings.General.GeneralSetting)obj).LastStock = value,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "LastStock",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.General.GeneralSetting).GetProperty("LastStock", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.Stock.StockType?), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.Stock.StockType?>(options, info3);
            // Second Type entry, declared on SettingBase rather than GeneralSetting, with its
            // getter casting to the base class. Both declarations are listed, so the base and the
            // override each get an entry.
            var info4 = new JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::GalmeLia.App.Settings.SettingBase),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.SettingBase)obj).Type,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Type",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.SettingBase).GetProperty("Type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.App.Settings.AppSettingType), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[4] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info4);
            // Returns the finished array to CreateObjectInfo's lazy initializer, which owns it
            // from then on.
            return properties;
        }

        /// <summary>
        /// Fast path for writing a GeneralSetting. It emits a JSON object with Theme, Language and
        /// LastStock in that order, using pre-encoded names and the context's own type infos for
        /// each value; Type is not written here.
        /// </summary>
        private void GeneralSettingSerializeHandler(Utf8JsonWriter writer, global::GalmeLia.App.Settings.General.GeneralSetting? value)
        {
            // A null setting becomes a JSON null rather than an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // PropName_Theme holds the pre-encoded member name, which avoids re-encoding the
            // string on every write.
            writer.WritePropertyName(PropName_Theme);
            // Delegates the enum value to the AppTheme type info, so its format follows that info
            // and the options.
            JsonSerializer.Serialize(writer, value.Theme, AppTheme);
            writer.WritePropertyName(PropName_Language);
            JsonSerializer.Serialize(writer, value.Language, AppLanguage);
            writer.WritePropertyName(PropName_LastStock);
            // NullableStockType writes JSON null when LastStock has no value.
            JsonSerializer.Serialize(writer, value.LastStock, NullableStockType);
            // Closes the object opened above; every WriteStartObject must be balanced or the
            // writer throws.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Lazily resolves and caches GridSetting metadata in _GridSetting, following the same path
        /// as GeneralSetting through Options and Create_GridSetting.
        /// </summary>
        public JsonTypeInfo<global::GalmeLia.App.Settings.Grid.GridSetting> GridSetting
        {
            get => _GridSetting ??= (JsonTypeInfo<global::GalmeLia.App.Settings.Grid.GridSetting>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Settings.Grid.GridSetting));
        }

        /// <summary>
        /// Builds GridSetting metadata: converter-backed info if one is registered at run time,
        /// otherwise an object description with a parameterless creator, lazy members and
        /// GridSettingSerializeHandler.
        /// </summary>
        private JsonTypeInfo<global::GalmeLia.App.Settings.Grid.GridSetting> Create_GridSetting(JsonSerializerOptions options)
        {
            // A runtime custom converter for GridSetting wins and skips the object description.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Settings.Grid.GridSetting>(options, out JsonTypeInfo<global::GalmeLia.App.Settings.Grid.GridSetting> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::GalmeLia.App.Settings.Grid.GridSetting> objectInfo = new JsonObjectInfoValues<global::GalmeLia.App.Settings.Grid.GridSetting>
                {
                    ObjectCreator = static () => new global::GalmeLia.App.Settings.Grid.GridSetting(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => GridSettingPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Grid.GridSetting).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = GridSettingSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::GalmeLia.App.Settings.Grid.GridSetting>(options, objectInfo);
                // No type-level number handling, so the options' setting applies to Depth and the
                // other members.
                jsonTypeInfo.NumberHandling = default;
            }
            // Tags the info with this context whichever branch produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Lists three GridSetting members: Type as overridden on GridSetting, Depth, and Type as
        /// declared on SettingBase.
        /// </summary>
        private static JsonPropertyInfo[] GridSettingPropInit(JsonSerializerOptions options)
        {
            // The array length must equal the number of entries assigned below.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[3];
            // Type on GridSetting is virtual and read-only, so it is never assigned when reading
            // JSON.
            var info0 = new JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::GalmeLia.App.Settings.Grid.GridSetting),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.Grid.GridSetting)obj).Type,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Type",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Grid.GridSetting).GetProperty("Type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.App.Settings.AppSettingType), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info0);
            // Depth is a plain int with both getter and setter; with no converter override it uses
            // the options' int converter.
            var info1 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Settings.Grid.GridSetting),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.Grid.GridSetting)obj).Depth,
                Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Grid.GridSetting)obj).Depth = value,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Depth",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Grid.GridSetting).GetProperty("Depth", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<int>(options, info1);
            // Base-class Type entry; its getter casts to SettingBase rather than GridSetting.
            var info2 = new JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::GalmeLia.App.Settings.SettingBase),
                Converter = null,
                Getter = static (obj) => ((global::GalmeLia.App.Settings.SettingBase)obj).Type,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = default,
                IsExtensionData = default,
                NumberHandling = default,
                PropertyName = "Type",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.SettingBase).GetProperty("Type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, returnType: typeof(global::GalmeLia.App.Settings.AppSettingType), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info2);
            return properties;
        }

        /// <summary>
        /// Fast path for GridSetting that writes only Depth. A setting with Depth 10 becomes an
        /// object with one member, the name in PropName_Depth, whose value is the number 10.
        /// </summary>
        private void GridSettingSerializeHandler(Utf8JsonWriter writer, global::GalmeLia.App.Settings.Grid.GridSetting? value)
        {
            // A null setting is written as JSON null, not as an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // WriteNumber writes the int directly instead of going through a converter, so any
            // converter the options supply for int is not used on this path.
            writer.WriteNumber(PropName_Depth, value.Depth);
            // Balances the WriteStartObject above so the writer stays valid.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Lazily resolves and caches HistorySetting metadata in _HistorySetting via Options, which
        /// reaches Create_HistorySetting on first use.
        /// </summary>
        public JsonTypeInfo<global::GalmeLia.App.Settings.History.HistorySetting> HistorySetting
        {
            get => _HistorySetting ??= (JsonTypeInfo<global::GalmeLia.App.Settings.History.HistorySetting>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Settings.History.HistorySetting));
        }

        /// <summary>
        /// Builds HistorySetting metadata the same way as the other settings: a runtime converter
        /// if one is registered, otherwise a description built from the parameterless constructor,
        /// HistorySettingPropInit and HistorySettingSerializeHandler.
        /// </summary>
        private JsonTypeInfo<global::GalmeLia.App.Settings.History.HistorySetting> Create_HistorySetting(JsonSerializerOptions options)
        {
            // A custom converter registered at run time for HistorySetting takes priority over the
            // object description.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Settings.History.HistorySetting>(options, out JsonTypeInfo<global::GalmeLia.App.Settings.History.HistorySetting> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::GalmeLia.App.Settings.History.HistorySetting> objectInfo = new JsonObjectInfoValues<global::GalmeLia.App.Settings.History.HistorySetting>
                {
                    // Deserialization creates the instance through its parameterless constructor
                    // and then fills members through their setters.
                    ObjectCreator = static () => new global::GalmeLia.App.Settings.History.HistorySetting(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => HistorySettingPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.History.HistorySetting).GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = HistorySettingSerializeHandler
                };

                // Property metadata is built lazily through HistorySettingPropInit when first
                // needed.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::GalmeLia.App.Settings.History.HistorySetting>(options, objectInfo);
                // No type-level number handling, so the options' NumberHandling applies.
                jsonTypeInfo.NumberHandling = default;
            }
            // Marks this context as the resolver that produced the info, for both branches.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
