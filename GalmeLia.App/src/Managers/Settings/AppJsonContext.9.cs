/*
 * Supplies System.Text.Json serialization metadata and direct write routines for two setting
 * classes, the telemetry setting and the window setting, as one part of a partial
 * JsonSerializerContext. The WindowSetting accessor caches the type info that Options resolves.
 * Create_WindowSetting builds that info from a parameterless constructor, a deferred property
 * initializer and a write handler, then tags it with this context. Each PropInit method returns a
 * fixed-size array describing every serialized member through static getter and setter lambdas.
 * Each SerializeHandler writes an instance straight to a Utf8JsonWriter, naming members through
 * the shared PropName_ fields instead of walking that array.
 */
#pragma warning disable CS8669

namespace GalmeLia.App.Managers.Settings;

public partial class AppJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
{
    /// <summary>
    /// Builds the per-member metadata for TelemetrySetting. It fills a six-slot array: the Type
    /// member declared on the class, InstallId, On, Mine, ReportedCrashes, and Type again as
    /// declared on SettingBase. Each slot pairs a JsonPropertyInfoValues record with the options
    /// passed in, so the resulting infos follow that options instance's naming and converter
    /// settings.
    /// </summary>
    private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] TelemetrySettingPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        // The length must equal the number of slots filled below, indexes 0 through 5. A longer
        // array would leave a null entry, and a shorter one would throw IndexOutOfRangeException
        // on the last assignment.
        var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[6];
        // Type is virtual and has a getter but no setter. Writing JSON can read it, but reading
        // JSON has nothing to assign, so an incoming Type value cannot change the object.
        var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = true,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).Type,
            Setter = null,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0054\u0079\u0070\u0065",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting).GetProperty("\u0054\u0079\u0070\u0065", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::GalmeLia.App.Settings.AppSettingType), global::System.Array.Empty<global::System.Type>(), null)
        };
        // CreatePropertyInfo binds the description to the given options. The result is stored in
        // slot 0, and slot order is the member order used when serializing through this metadata.
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info0);
        // InstallId is a plain read-write string. No nullability flags are changed after creation,
        // so a null value stays allowed in both directions.
        var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).InstallId,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).InstallId = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0049\u006E\u0073\u0074\u0061\u006C\u006C\u0049\u0064",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting).GetProperty("\u0049\u006E\u0073\u0074\u0061\u006C\u006C\u0049\u0064", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
        // On and Mine, the next two entries, are both bools with getters and setters. As value
        // types they can never be null, so no nullability flags are needed for them.
        var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).On,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).On = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u004F\u006E",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting).GetProperty("\u004F\u006E", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info2);
        var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).Mine,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).Mine = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u004D\u0069\u006E\u0065",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting).GetProperty("\u004D\u0069\u006E\u0065", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info3);
        // ReportedCrashes is a Dictionary<string, string>. Its contents are handled by the
        // dictionary converter that the options resolve, since Converter is left null.
        var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.Dictionary<string, string>>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).ReportedCrashes,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Telemetry.TelemetrySetting)obj).ReportedCrashes = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0052\u0065\u0070\u006F\u0072\u0074\u0065\u0064\u0043\u0072\u0061\u0073\u0068\u0065\u0073",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting).GetProperty("\u0052\u0065\u0070\u006F\u0072\u0074\u0065\u0064\u0043\u0072\u0061\u0073\u0068\u0065\u0073", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::System.Collections.Generic.Dictionary<string, string>), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.Dictionary<string, string>>(options, info4);
        // Both flags are cleared so that, when the options enforce nullable annotations, a null
        // dictionary is rejected. That applies both when reading it from the object and when
        // reading null for it from JSON. InstallId above keeps the default of allowing null.
        properties[4].IsGetNullable = false;
        properties[4].IsSetNullable = false;
        // Second entry under the same name, bound this time to the SettingBase declaration. Its
        // getter casts to SettingBase, and because that property is virtual the call can reach an
        // override in TelemetrySetting.
        var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = true,
            DeclaringType = typeof(global::GalmeLia.App.Settings.SettingBase),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.SettingBase)obj).Type,
            Setter = null,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0054\u0079\u0070\u0065",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.SettingBase).GetProperty("\u0054\u0079\u0070\u0065", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::GalmeLia.App.Settings.AppSettingType), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info5);
        return properties;
    }

    /// <summary>
    /// Writes a TelemetrySetting directly, without per-member metadata lookups. For a non-null
    /// instance it emits one object holding InstallId, On, Mine and ReportedCrashes, in the same
    /// order as slots 1 to 4 of the property array.
    /// </summary>
    private void TelemetrySettingSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::GalmeLia.App.Settings.Telemetry.TelemetrySetting? value)
    {
        // A null instance becomes the single JSON token null, with no surrounding object. The
        // method returns before any member is touched, so a null value never raises
        // NullReferenceException here.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

#pragma warning disable CS8073
#pragma warning disable IDE0010

        writer.WriteStartObject();
        // Utf8JsonWriter.WriteString with a null string writes the JSON literal null as the value.
        // An unset InstallId therefore still produces its member rather than dropping it.
        writer.WriteString(PropName_InstallId, value.InstallId);
        writer.WriteBoolean(PropName_On, value.On);
        writer.WriteBoolean(PropName_Mine, value.Mine);
        // The name is written on its own because the dictionary handler writes only a bare value.
        // Writing the value without a pending name would be invalid inside an object and make the
        // writer throw.
        writer.WritePropertyName(PropName_ReportedCrashes);
        DictionaryStringStringSerializeHandler(writer, value.ReportedCrashes);
        // Type is not among the members written on this path. Output from this handler therefore
        // holds four members, whereas the property array lists six entries.
        writer.WriteEndObject();
#pragma warning restore CS8073
#pragma warning restore IDE0010
    }

    /// <summary>
    /// Reads the cached type info and, on the first access, asks Options to resolve WindowSetting
    /// and stores the result in the backing field. Two threads reading first at the same moment may
    /// each resolve and assign; later reads return whichever value was stored.
    /// </summary>
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Settings.Windows.WindowSetting> WindowSetting => _WindowSetting ?? (_WindowSetting = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Settings.Windows.WindowSetting>)Options.GetTypeInfo(typeof(global::GalmeLia.App.Settings.Windows.WindowSetting)));
    /// <summary>
    /// Produces the type info for WindowSetting. If the helper reports false, the object metadata
    /// is built here. Otherwise its out value is used as it is, so for that case none of the
    /// creator, property or handler settings below apply.
    /// </summary>
    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Settings.Windows.WindowSetting> Create_WindowSetting(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::GalmeLia.App.Settings.Windows.WindowSetting>(options, out var jsonTypeInfo))
        {
            var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::GalmeLia.App.Settings.Windows.WindowSetting>
            {
                // Deserialization creates instances through the public parameterless constructor
                // and then assigns members through the setters.
                // ObjectWithParameterizedConstructorCreator is null, so no constructor parameters
                // are matched.
                ObjectCreator = static () => new global::GalmeLia.App.Settings.Windows.WindowSetting(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => WindowSettingPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = WindowSettingSerializeHandler
            };
            // After CreateObjectInfo the number handling is reset to the default. This means
            // numbers such as LadderWidth are read and written as JSON numbers, not as quoted
            // strings.
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::GalmeLia.App.Settings.Windows.WindowSetting>(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }

        // Set on both branches, so the returned info always records this context as the resolver
        // that produced it, including the info obtained from the helper.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Builds eight member descriptions for WindowSetting. The order is: Type as declared on the
    /// class, StayTopMain, StayTopTrade, LadderWidth, LadderHeight, LadderChart, LadderBoard, and
    /// Type again as declared on SettingBase.
    /// </summary>
    private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] WindowSettingPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        // The length must match the eight slots filled below, indexes 0 through 7. The rule is the
        // same as in the telemetry version: any mismatch leaves a null slot or throws on
        // assignment.
        var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[8];
        // As for the telemetry setting, Type is read-only here. With Setter null, deserialization
        // cannot set it, and it is listed again at slot 7 through the base class.
        var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = true,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).Type,
            Setter = null,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0054\u0079\u0070\u0065",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u0054\u0079\u0070\u0065", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::GalmeLia.App.Settings.AppSettingType), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info0);
        var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).StayTopMain,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).StayTopMain = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0053\u0074\u0061\u0079\u0054\u006F\u0070\u004D\u0061\u0069\u006E",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u0053\u0074\u0061\u0079\u0054\u006F\u0070\u004D\u0061\u0069\u006E", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info1);
        var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).StayTopTrade,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).StayTopTrade = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0053\u0074\u0061\u0079\u0054\u006F\u0070\u0054\u0072\u0061\u0064\u0065",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u0053\u0074\u0061\u0079\u0054\u006F\u0070\u0054\u0072\u0061\u0064\u0065", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info2);
        // LadderWidth and the LadderHeight entry after it are doubles. They have no custom
        // converter and use the default number handling, so JSON numbers map to them directly.
        var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderWidth,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderWidth = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u004C\u0061\u0064\u0064\u0065\u0072\u0057\u0069\u0064\u0074\u0068",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u004C\u0061\u0064\u0064\u0065\u0072\u0057\u0069\u0064\u0074\u0068", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info3);
        var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderHeight,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderHeight = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u004C\u0061\u0064\u0064\u0065\u0072\u0048\u0065\u0069\u0067\u0068\u0074",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u004C\u0061\u0064\u0064\u0065\u0072\u0048\u0065\u0069\u0067\u0068\u0074", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info4);
        // LadderChart and LadderBoard are plain read-write bools, following the same pattern as
        // the two StayTop flags.
        var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderChart,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderChart = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u004C\u0061\u0064\u0064\u0065\u0072\u0043\u0068\u0061\u0072\u0074",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u004C\u0061\u0064\u0064\u0065\u0072\u0043\u0068\u0061\u0072\u0074", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info5);
        var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Settings.Windows.WindowSetting),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderBoard,
            Setter = static (obj, value) => ((global::GalmeLia.App.Settings.Windows.WindowSetting)obj).LadderBoard = value,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u004C\u0061\u0064\u0064\u0065\u0072\u0042\u006F\u0061\u0072\u0064",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.Windows.WindowSetting).GetProperty("\u004C\u0061\u0064\u0064\u0065\u0072\u0042\u006F\u0061\u0072\u0064", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info6);
        // The base-class declaration of Type, read through a SettingBase cast. Like slot 0 it has
        // no setter, so it is output-only.
        var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::GalmeLia.App.Settings.AppSettingType>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = true,
            DeclaringType = typeof(global::GalmeLia.App.Settings.SettingBase),
            Converter = null,
            Getter = static obj => ((global::GalmeLia.App.Settings.SettingBase)obj).Type,
            Setter = null,
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "\u0054\u0079\u0070\u0065",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::GalmeLia.App.Settings.SettingBase).GetProperty("\u0054\u0079\u0070\u0065", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::GalmeLia.App.Settings.AppSettingType), global::System.Array.Empty<global::System.Type>(), null)
        };
        properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::GalmeLia.App.Settings.AppSettingType>(options, info7);
        return properties;
    }

    /// <summary>
    /// Writes a WindowSetting directly. A null instance gives JSON null; otherwise the result is
    /// one object holding the two StayTop flags, the two ladder sizes and the two ladder display
    /// flags, in array order. For example, width 800 and height 600 come out as number members
    /// between the four bool members.
    /// </summary>
    private void WindowSettingSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::GalmeLia.App.Settings.Windows.WindowSetting? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

#pragma warning disable CS8073
#pragma warning disable IDE0010

        // Type is not written here either, so this path produces six members even though the
        // property array holds eight entries.
        writer.WriteStartObject();
        writer.WriteBoolean(PropName_StayTopMain, value.StayTopMain);
        writer.WriteBoolean(PropName_StayTopTrade, value.StayTopTrade);
        // Utf8JsonWriter.WriteNumber rejects NaN and infinite doubles, because JSON has no literal
        // for them. A width or height holding such a value makes this call throw, leaving the
        // object only partly written.
        writer.WriteNumber(PropName_LadderWidth, value.LadderWidth);
        writer.WriteNumber(PropName_LadderHeight, value.LadderHeight);
        writer.WriteBoolean(PropName_LadderChart, value.LadderChart);
        writer.WriteBoolean(PropName_LadderBoard, value.LadderBoard);
        writer.WriteEndObject();
#pragma warning restore CS8073
#pragma warning restore IDE0010
    }
}
