/*
 * Describes JSON shapes for the stream's init, market-subscribe, user-auth and user-subscribe
 * frames, and gives typed access to their metadata and to a list-of-strings type. Each public
 * accessor asks the context's options for a type's metadata and keeps the result in a field. A
 * Create_ method builds that metadata unless a runtime converter claims the type. Its property
 * initializer lists each property's JSON name, accessors and nullability. Its serialize handler
 * writes the object straight to a Utf8JsonWriter in a fixed property order, using the PropName_
 * name fields the handlers share.
 */
#pragma warning disable CS8618

namespace Polymarket.Stock.Stream;

using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

#nullable disable annotations // Unconstrained type parameter checks

public partial class PolymarketStreamJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// Builds metadata for the init frame's two properties: "assets_ids" at index 0 and "type" at
    /// index 1. The JSON names are fixed here, so renaming the C# property leaves the wire names
    /// unchanged.
    /// </summary>
    private static JsonPropertyInfo[] PolyMarketInitFramePropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        // The array size must match the number of slots filled below; a property with no slot
        // would never be visible to the serializer.
        var properties = new JsonPropertyInfo[2];
        // Metadata for AssetsIds as a read-only list of strings; with no converter given, the list
        // element handling comes from the options.
        var info0 = new JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyList<string>>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyMarketInitFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyMarketInitFrame)obj).AssetsIds,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyMarketInitFrame)obj).AssetsIds = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "AssetsIds",
            JsonPropertyName = "assets_ids",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyMarketInitFrame).GetProperty("AssetsIds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IReadOnlyList<string>), global::System.Array.Empty<global::System.Type>(), null),
        };
        // CreatePropertyInfo binds this description to the options, so its converter and naming
        // settings apply.
        properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
        // Marks the property as non-nullable for reading and writing; the serializer uses these
        // flags when the options ask it to respect nullable annotations.
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        // Metadata for Type, a plain string mapped to the lowercase JSON name "type".
        var info1 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyMarketInitFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyMarketInitFrame)obj).Type,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyMarketInitFrame)obj).Type = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Type",
            JsonPropertyName = "type",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyMarketInitFrame).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
        properties[1].IsGetNullable = false;
        properties[1].IsSetNullable = false;

        // Order in this array sets the property order for metadata-driven serialization and reads;
        // the fast handler below keeps its own order.
        return properties;
    }

    /// <summary>
    /// Writes an init frame without going through metadata, e.g. {"assets_ids":[...],"type":"..."};
    /// the key order is assets_ids then type, whatever the initializer's order.
    /// </summary>
    private void PolyMarketInitFrameSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Stock.Stream.PolyMarketInitFrame value)
    {
        // A null frame becomes the JSON literal null rather than an empty object.
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // The list is written by the shared list handler, which also serves the market-subscribe
        // frame.
        writer.WritePropertyName(PropName_assets_ids);
        IReadOnlyListStringSerializeHandler(writer, value.AssetsIds);
        // WriteString with a null string writes a JSON null for "type" instead of skipping the
        // key.
        writer.WriteString(@PropName_type, value.Type);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Lazily supplies metadata for the market-subscribe frame; the first read fills the backing
    /// field and later reads reuse it.
    /// </summary>
    public JsonTypeInfo<global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame> PolyMarketSubscribeFrame
    {
        get => _PolyMarketSubscribeFrame ??= (JsonTypeInfo<global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame>)Options.GetTypeInfo(typeof(global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame));
    }

    /// <summary>
    /// Builds the market-subscribe frame's metadata, created with its parameterless constructor,
    /// and ties it to this context.
    /// </summary>
    private JsonTypeInfo<global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame> Create_PolyMarketSubscribeFrame(global::System.Text.Json.JsonSerializerOptions options)
    {
        // If the options carry a converter for this type, that converter's metadata is used and
        // the object description below is skipped.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame>(options, out JsonTypeInfo<global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame>
            {
                // Instances are made with the parameterless constructor; properties are then
                // filled through the setters, since no parameterized creator is given.
                ObjectCreator = static () => new global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PolyMarketSubscribeFramePropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = PolyMarketSubscribeFrameSerializeHandler
            };

            // CreateObjectInfo combines the creator, the lazy property list and the fast writer
            // into one type info.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // No number handling is set at type level; the frame's properties are strings and a
            // string list.
            jsonTypeInfo.NumberHandling = null;
        }

        // Set on both paths, including the runtime-converter path, so the metadata records this
        // context as its source.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Two properties: "operation" at index 0 and "assets_ids" at index 1, matching the handler's
    /// write order.
    /// </summary>
    private static JsonPropertyInfo[] PolyMarketSubscribeFramePropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        // Sized to exactly the two slots filled below.
        var properties = new JsonPropertyInfo[2];
        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame)obj).Operation,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame)obj).Operation = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Operation",
            JsonPropertyName = "operation",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame).GetProperty("Operation", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Operation is bound to the options and, by the next two lines, treated as non-nullable.
        properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        // AssetsIds shares its JSON name "assets_ids" with the init frame's property of the same
        // type.
        var info1 = new JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyList<string>>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame)obj).AssetsIds,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame)obj).AssetsIds = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "AssetsIds",
            JsonPropertyName = "assets_ids",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame).GetProperty("AssetsIds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IReadOnlyList<string>), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Non-nullable like Operation.
        properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
        properties[1].IsGetNullable = false;
        properties[1].IsSetNullable = false;

        return properties;
    }

    /// <summary>
    /// Writes a market-subscribe frame, e.g. {"operation":"...","assets_ids":[...]}; a null frame
    /// becomes null.
    /// </summary>
    private void PolyMarketSubscribeFrameSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Stock.Stream.PolyMarketSubscribeFrame value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // A null Operation is written as "operation":null, not left out.
        writer.WriteString(@PropName_operation, value.Operation);
        writer.WritePropertyName(PropName_assets_ids);
        // Reuses the same list writer as the init frame, so both frames encode asset ids alike.
        IReadOnlyListStringSerializeHandler(writer, value.AssetsIds);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Lazily supplies metadata for the user-auth body; the user-subscribe frame nests this type
    /// under "auth".
    /// </summary>
    public JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserAuthBody> PolyUserAuthBody
    {
        get => _PolyUserAuthBody ??= (JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserAuthBody>)Options.GetTypeInfo(typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody));
    }

    /// <summary>
    /// Builds the auth body's metadata; it follows the same converter check, creator and resolver
    /// steps as the market-subscribe frame.
    /// </summary>
    private JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserAuthBody> Create_PolyUserAuthBody(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Stock.Stream.PolyUserAuthBody>(options, out JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserAuthBody> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::Polymarket.Stock.Stream.PolyUserAuthBody>
            {
                // The auth body is created empty and its three strings are filled through setters
                // on read.
                ObjectCreator = static () => new global::Polymarket.Stock.Stream.PolyUserAuthBody(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PolyUserAuthBodyPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = PolyUserAuthBodySerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Three string properties with camel-case JSON names: "apiKey", "secret" and "passphrase", in
    /// that order.
    /// </summary>
    private static JsonPropertyInfo[] PolyUserAuthBodyPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        // Must stay at three, one slot for each credential field filled below.
        var properties = new JsonPropertyInfo[3];
        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyUserAuthBody)obj).ApiKey,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyUserAuthBody)obj).ApiKey = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ApiKey",
            JsonPropertyName = "apiKey",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody).GetProperty("ApiKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // All three fields are marked non-nullable here and in the matching lines below.
        properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        var info1 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyUserAuthBody)obj).Secret,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyUserAuthBody)obj).Secret = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Secret",
            JsonPropertyName = "secret",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody).GetProperty("Secret", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Secret follows the same binding and non-nullable marking as ApiKey.
        properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
        properties[1].IsGetNullable = false;
        properties[1].IsSetNullable = false;

        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyUserAuthBody)obj).Passphrase,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyUserAuthBody)obj).Passphrase = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Passphrase",
            JsonPropertyName = "passphrase",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody).GetProperty("Passphrase", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Passphrase fills the last slot; the array's length of three covers index 2.
        properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
        properties[2].IsGetNullable = false;
        properties[2].IsSetNullable = false;

        return properties;
    }

    /// <summary>
    /// Writes the auth body as {"apiKey":...,"secret":...,"passphrase":...}; the user-subscribe
    /// handler calls it for the nested "auth" value.
    /// </summary>
    private void PolyUserAuthBodySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Stock.Stream.PolyUserAuthBody value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        // All three keys are always present; a null string becomes a JSON null value.
        writer.WriteStartObject();

        writer.WriteString(@PropName_apiKey, value.ApiKey);
        writer.WriteString(@PropName_secret, value.Secret);
        writer.WriteString(@PropName_passphrase, value.Passphrase);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Lazily supplies metadata for the user-subscribe frame, caching it in its backing field on
    /// first read.
    /// </summary>
    public JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserSubscribeFrame> PolyUserSubscribeFrame
    {
        get => _PolyUserSubscribeFrame ??= (JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserSubscribeFrame>)Options.GetTypeInfo(typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame));
    }

    /// <summary>
    /// Builds the user-subscribe frame's metadata in the same steps as the other frames: converter
    /// check, empty-constructor object info, then resolver tag.
    /// </summary>
    private JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserSubscribeFrame> Create_PolyUserSubscribeFrame(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Stock.Stream.PolyUserSubscribeFrame>(options, out JsonTypeInfo<global::Polymarket.Stock.Stream.PolyUserSubscribeFrame> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::Polymarket.Stock.Stream.PolyUserSubscribeFrame>
            {
                // Created through its parameterless constructor, then filled through the setters
                // below.
                ObjectCreator = static () => new global::Polymarket.Stock.Stream.PolyUserSubscribeFrame(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PolyUserSubscribeFramePropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = PolyUserSubscribeFrameSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Three properties: nested "auth", optional "markets" and "type"; only markets may be left out
    /// of the output.
    /// </summary>
    private static JsonPropertyInfo[] PolyUserSubscribeFramePropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        var properties = new JsonPropertyInfo[3];
        // Auth's metadata points at the auth body type, so metadata-driven paths use that type's
        // own info for the nested object.
        var info0 = new JsonPropertyInfoValues<global::Polymarket.Stock.Stream.PolyUserAuthBody>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyUserSubscribeFrame)obj).Auth,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyUserSubscribeFrame)obj).Auth = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Auth",
            JsonPropertyName = "auth",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame).GetProperty("Auth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Polymarket.Stock.Stream.PolyUserAuthBody), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Auth is marked non-nullable, as the next two lines show.
        properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
        properties[0].IsGetNullable = false;
        properties[0].IsSetNullable = false;

        // Markets carries WhenWritingNull, so a null list is dropped from the output rather than
        // written as null.
        var info1 = new JsonPropertyInfoValues<global::System.Collections.Generic.IReadOnlyList<string>>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyUserSubscribeFrame)obj).Markets,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyUserSubscribeFrame)obj).Markets = value,
            IgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Markets",
            JsonPropertyName = "markets",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame).GetProperty("Markets", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.IReadOnlyList<string>), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Unlike the other properties, Markets gets no non-nullable flags, so null is an allowed
        // value on read and write.
        properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

        // Type is a string mapped to "type", the same JSON name the init frame uses.
        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Stock.Stream.PolyUserSubscribeFrame)obj).Type,
            Setter = static (obj, value) => ((global::Polymarket.Stock.Stream.PolyUserSubscribeFrame)obj).Type = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Type",
            JsonPropertyName = "type",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Stock.Stream.PolyUserSubscribeFrame).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Type is marked non-nullable like the frame's other required fields.
        properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
        properties[2].IsGetNullable = false;
        properties[2].IsSetNullable = false;

        return properties;
    }

    /// <summary>
    /// Writes a user-subscribe frame. With Markets null the output is {"auth":{...},"type":"..."};
    /// with a list it is {"auth":{...},"markets":[...],"type":"..."}.
    /// </summary>
    private void PolyUserSubscribeFrameSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Stock.Stream.PolyUserSubscribeFrame value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // The "auth" key is written first; the nested handler then writes either an object or
        // null.
        writer.WritePropertyName(@PropName_auth);
        // A null Auth reaches the auth handler's null check and is written as "auth":null.
        PolyUserAuthBodySerializeHandler(writer, value.Auth);
        // Markets is read once into a local, so the null test and the write below see the same
        // value.
        global::System.Collections.Generic.IReadOnlyList<string> __value_Markets = (global::System.Collections.Generic.IReadOnlyList<string>)value.Markets;
        // This matches the WhenWritingNull rule in the metadata, so the fast path and the metadata
        // path both leave out a null list.
        if (__value_Markets != null)
        {
            writer.WritePropertyName(PropName_markets);
            IReadOnlyListStringSerializeHandler(writer, __value_Markets);
        }

        // Type is always written, as null when the string is null.
        writer.WriteString(@PropName_type, value.Type);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Lazily supplies metadata for a read-only list of strings, the type used by AssetsIds and
    /// Markets, caching it on first read.
    /// </summary>
    public JsonTypeInfo<global::System.Collections.Generic.IReadOnlyList<string>> IReadOnlyListString
    {
        get => _IReadOnlyListString ??= (JsonTypeInfo<global::System.Collections.Generic.IReadOnlyList<string>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.IReadOnlyList<string>));
    }
}
#pragma warning restore CS8618
