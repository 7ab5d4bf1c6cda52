/*
 * Builds System.Text.Json source-generated metadata for two models, PolyOrdersPage and
 * PolyPlaceOrderRequest, as part of PolymarketJsonContext. Each public property caches a
 * JsonTypeInfo that it gets from the context's Options. Each Create_ method first yields to a
 * converter registered at runtime. Otherwise it describes the type to JsonMetadataServices: an
 * initializer-based creator fed from an argument array, property metadata, and
 * constructor-parameter metadata whose positions line up with that array. PolyOrdersPage also gets
 * a hand-written fast-path writer, while PolyPlaceOrderRequest leaves serialization to the
 * metadata path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.CodeDom.Compiler;
using System.Text.Json.Nodes;
using System.Text.Json.Schema;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Sessions;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Polymarket.Net.Api;

public partial class PolymarketJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// The first read fetches the metadata from Options and stores it in _PolyOrdersPage, so later
    /// reads return the cached instance. The cast goes through object because GetTypeInfo returns
    /// the non-generic JsonTypeInfo.
    /// </summary>
    public JsonTypeInfo<PolyOrdersPage> PolyOrdersPage
    {
        get
        {
            return _PolyOrdersPage ?? (_PolyOrdersPage = (JsonTypeInfo<PolyOrdersPage>)(object)Options.GetTypeInfo(typeof(PolyOrdersPage)));
        }
    }

    private JsonTypeInfo<PolyOrdersPage> Create_PolyOrdersPage(JsonSerializerOptions options)
    {
        JsonTypeInfo<PolyOrdersPage> jsonTypeInfo;
        // When the options carry a runtime converter for PolyOrdersPage, that converter's type
        // info is returned and none of the object metadata below is built.
        if (!TryGetTypeInfoForRuntimeCustomConverter<PolyOrdersPage>(options, out jsonTypeInfo))
        {
            JsonObjectInfoValues<PolyOrdersPage> objectInfo = new JsonObjectInfoValues<PolyOrdersPage>
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = args => new PolyOrdersPage
                {
                    Limit = (int)args[0],
                    NextCursor = (string)args[1],
                    Count = (int)args[2],
                    Data = (List<PolyOpenOrder>)args[3]
                },
                PropertyMetadataInitializer = (JsonSerializerContext _) => PolyOrdersPagePropInit(options),
                ConstructorParameterMetadataInitializer = PolyOrdersPageCtorParamInit,
                ConstructorAttributeProviderFactory = () => typeof(PolyOrdersPage).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.Empty<Type>(), null),
                SerializeHandler = PolyOrdersPageSerializeHandler
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // A null NumberHandling leaves number handling to whatever the options specify.
            jsonTypeInfo.NumberHandling = null;
        }
        // Set on both paths, so the returned metadata always reports this context as its resolver.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private static JsonPropertyInfo[] PolyOrdersPagePropInit(JsonSerializerOptions options)
    {
        // The slots are filled in order: limit, next_cursor, count, data.
        JsonPropertyInfo[] properties = new JsonPropertyInfo[4];
        JsonPropertyInfoValues<int> info = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(PolyOrdersPage),
            Converter = null,
            Getter = (object obj) => ((PolyOrdersPage)obj).Limit,
            Setter = delegate
            {
                // The properties are init-only, so values can only enter through the initializer
                // delegate above. Any attempt to set them afterwards throws.
                throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
            },
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Limit",
            JsonPropertyName = "limit",
            AttributeProviderFactory = () => typeof(PolyOrdersPage).GetProperty("Limit", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(int), Array.Empty<Type>(), null)
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info);
        // Required: a JSON object with no "limit" key fails to deserialize.
        properties[0].IsRequired = true;
        JsonPropertyInfoValues<string> info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(PolyOrdersPage),
            Converter = null,
            Getter = (object obj) => ((PolyOrdersPage)obj).NextCursor,
            Setter = delegate
            {
                throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
            },
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "NextCursor",
            JsonPropertyName = "next_cursor",
            AttributeProviderFactory = () => typeof(PolyOrdersPage).GetProperty("NextCursor", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(string), Array.Empty<Type>(), null)
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info2);
        properties[1].IsRequired = true;
        // Marked non-nullable in both directions. When the options enforce nullable annotations, a
        // JSON null for next_cursor is rejected, and so is a null value on write.
        properties[1].IsGetNullable = false;
        properties[1].IsSetNullable = false;
        JsonPropertyInfoValues<int> info3 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(PolyOrdersPage),
            Converter = null,
            Getter = (object obj) => ((PolyOrdersPage)obj).Count,
            Setter = delegate
            {
                throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
            },
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Count",
            JsonPropertyName = "count",
            AttributeProviderFactory = () => typeof(PolyOrdersPage).GetProperty("Count", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(int), Array.Empty<Type>(), null)
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info3);
        properties[2].IsRequired = true;
        JsonPropertyInfoValues<List<PolyOpenOrder>> info4 = new JsonPropertyInfoValues<List<PolyOpenOrder>>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(PolyOrdersPage),
            Converter = null,
            Getter = (object obj) => ((PolyOrdersPage)obj).Data,
            Setter = delegate
            {
                throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode.");
            },
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Data",
            JsonPropertyName = "data",
            AttributeProviderFactory = () => typeof(PolyOrdersPage).GetProperty("Data", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(List<PolyOpenOrder>), Array.Empty<Type>(), null)
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info4);
        properties[3].IsRequired = true;
        properties[3].IsGetNullable = false;
        properties[3].IsSetNullable = false;
        return properties;
    }

    private void PolyOrdersPageSerializeHandler(Utf8JsonWriter writer, PolyOrdersPage value)
    {
        // A null page is written as a JSON null literal rather than an empty object.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        // limit and count are value types and are always written. next_cursor and data are written
        // only when non-null, so a null cursor produces an object with no next_cursor key at all.
        writer.WriteNumber(PropName_limit, value.Limit);
        string nextCursor = value.NextCursor;
        if (nextCursor != null)
        {
            writer.WriteString(PropName_next_cursor, nextCursor);
        }
        writer.WriteNumber(PropName_count, value.Count);
        List<PolyOpenOrder> data = value.Data;
        if (data != null)
        {
            writer.WritePropertyName(PropName_data);
            // The property name is written first, and the list handler then emits the array of
            // PolyOpenOrder values.
            ListPolyOpenOrderSerializeHandler(writer, data);
        }
        // The object is closed whether or not the optional members were written, so the output
        // stays well formed.
        writer.WriteEndObject();
    }

    /// <summary>
    /// IsMemberInitializer marks these as init properties set by the object initializer, not as
    /// real constructor arguments. Position is the index into the args array read by the creator
    /// delegate, so reordering these entries without changing that delegate would put values into
    /// the wrong members.
    /// </summary>
    private static JsonParameterInfoValues[] PolyOrdersPageCtorParamInit() => new JsonParameterInfoValues[4]
    {
        new JsonParameterInfoValues
        {
            Name = "Limit",
            ParameterType = typeof(int),
            Position = 0,
            IsNullable = false,
            IsMemberInitializer = true
        },
        new JsonParameterInfoValues
        {
            Name = "NextCursor",
            ParameterType = typeof(string),
            Position = 1,
            IsNullable = false,
            IsMemberInitializer = true
        },
        new JsonParameterInfoValues
        {
            Name = "Count",
            ParameterType = typeof(int),
            Position = 2,
            IsNullable = false,
            IsMemberInitializer = true
        },
        new JsonParameterInfoValues
        {
            Name = "Data",
            ParameterType = typeof(List<PolyOpenOrder>),
            Position = 3,
            IsNullable = false,
            IsMemberInitializer = true
        }
    };

    /// <summary>
    /// Uses the same lazy, cached lookup as PolyOrdersPage, but stores the result in
    /// _PolyPlaceOrderRequest.
    /// </summary>
    public JsonTypeInfo<PolyPlaceOrderRequest> PolyPlaceOrderRequest
    {
        get
        {
            return _PolyPlaceOrderRequest ?? (_PolyPlaceOrderRequest = (JsonTypeInfo<PolyPlaceOrderRequest>)(object)Options.GetTypeInfo(typeof(PolyPlaceOrderRequest)));
        }
    }

    private JsonTypeInfo<PolyPlaceOrderRequest> Create_PolyPlaceOrderRequest(JsonSerializerOptions options)
    {
        JsonTypeInfo<PolyPlaceOrderRequest> jsonTypeInfo;
        // As above, a runtime converter for PolyPlaceOrderRequest takes precedence over the
        // generated object metadata.
        if (!TryGetTypeInfoForRuntimeCustomConverter<PolyPlaceOrderRequest>(options, out jsonTypeInfo))
        {
            JsonObjectInfoValues<PolyPlaceOrderRequest> objectInfo = new JsonObjectInfoValues<PolyPlaceOrderRequest>
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = (object[] args) => new PolyPlaceOrderRequest
                {
                    Order = (PolyOrderPayload)args[0],
                    Owner = (string)args[1],
                    OrderType = (PolyOrderType?)args[2],
                    DeferExec = (bool?)args[3],
                    PostOnly = (bool?)args[4]
                },
                PropertyMetadataInitializer = (JsonSerializerContext _) => PolyPlaceOrderRequestPropInit(options),
                ConstructorParameterMetadataInitializer = PolyPlaceOrderRequestCtorParamInit,
                ConstructorAttributeProviderFactory = () => typeof(PolyPlaceOrderRequest).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.Empty<Type>(), null),
                SerializeHandler = null
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
            // Number handling again falls back to the options.
            jsonTypeInfo.NumberHandling = null;
        }
        jsonTypeInfo.OriginatingResolver = this;
        // Returns either the converter-based info or the newly built object info, tagged with this
        // context in both cases.
        return jsonTypeInfo;
    }
}
