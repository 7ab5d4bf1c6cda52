/*
 * Describes four API models to System.Text.Json: a page of open orders, a place-order request, its
 * response, and a position. Each public type-info property fetches its metadata from Options once
 * and caches it in a backing field. Each Create_ method builds object metadata unless
 * TryGetTypeInfoForRuntimeCustomConverter already supplies a type info. That metadata pairs a
 * deferred PropInit list of properties with a SerializeHandler that writes the object straight to
 * a Utf8JsonWriter. The handlers omit null members and pass nested values to the handlers of their
 * own types.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Polymarket.Net.Api;

namespace Polymarket.Net.Api;

public partial class PolymarketJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// Writes a PolyOrdersPage as a single JSON object. Key order is fixed: the data list first,
    /// then the cursor. With Data null and NextCursor "abc", only the cursor key is written, so
    /// readers must treat a missing data key as absent, not as empty.
    /// </summary>
    private void PolyOrdersPageSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Net.Api.PolyOrdersPage value)
    {
        // A null page becomes the JSON literal null instead of an empty object, and nothing else
        // is written.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // Only null is skipped here: an empty list still gets its key and whatever
        // ListPolyOpenOrderSerializeHandler writes for zero items.
        System.Collections.Generic.List<PolyOpenOrder>? valueData = value.Data;
        if (valueData != null)
        {
            // The property name must be written before the list handler runs, because that handler
            // writes only the value.
            writer.WritePropertyName(PropName_data);
            ListPolyOpenOrderSerializeHandler(writer, valueData);
        }

        // Read into a local once so the null check and the write see the same value.
        string? valueNextCursor = value.NextCursor;
        if (valueNextCursor != null)
        {
            writer.WriteString(PropName_next_cursor, valueNextCursor);
        }

        // Closes the object opened above; every early exit after WriteStartObject would leave the
        // writer unbalanced, which is why the only early return comes before it.
        writer.WriteEndObject();
    }

    /// <summary>
    /// Cached accessor: the first call resolves through Options.GetTypeInfo and stores the cast
    /// result in _PolyPlaceOrderRequest; later calls return the stored instance. If two threads
    /// race, both may resolve, and the last assignment wins.
    /// </summary>
    public JsonTypeInfo<PolyPlaceOrderRequest> PolyPlaceOrderRequest
    {
        get => _PolyPlaceOrderRequest ??= (JsonTypeInfo<PolyPlaceOrderRequest>)Options.GetTypeInfo(typeof(PolyPlaceOrderRequest));
    }

    /// <summary>
    /// Builds the metadata that Options uses for PolyPlaceOrderRequest, called with the options
    /// being resolved rather than this context's own Options property.
    /// </summary>
    private JsonTypeInfo<PolyPlaceOrderRequest> Create_PolyPlaceOrderRequest(JsonSerializerOptions options)
    {
        // When the helper yields a type info, that one is used as is and only its
        // OriginatingResolver is set below; none of the object metadata here is built.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Net.Api.PolyPlaceOrderRequest>(options, out JsonTypeInfo<global::Polymarket.Net.Api.PolyPlaceOrderRequest> jsonTypeInfo))
        {
            // ObjectCreator calls the parameterless constructor for deserialization, after which
            // properties are filled through their setters. The property list is a lambda, so
            // PolyPlaceOrderRequestPropInit runs only when the serializer first needs it. The
            // attribute provider looks the constructor up by reflection only if it is asked for.
            JsonObjectInfoValues<global::Polymarket.Net.Api.PolyPlaceOrderRequest> objectInfo = new()
            {
                ObjectCreator = static () => new global::Polymarket.Net.Api.PolyPlaceOrderRequest(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PolyPlaceOrderRequestPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                SerializeHandler = PolyPlaceOrderRequestSerializeHandler
            };

            // Combines the creator, the deferred property list and the fast writer into one type
            // info bound to these options.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Polymarket.Net.Api.PolyPlaceOrderRequest>(options, objectInfo);
            // Null means no type-level override, so number handling comes from the options.
            jsonTypeInfo.NumberHandling = null;
        }

        // Marks the result as coming from this context, on both the built path and the helper
        // path.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Returns one entry per JSON property of PolyPlaceOrderRequest. The array size must equal the
    /// number of entries filled, so adding a property means growing the array and using the next
    /// index, or the assignment throws.
    /// </summary>
    private static JsonPropertyInfo[] PolyPlaceOrderRequestPropInit(JsonSerializerOptions options)
    {
        // Three slots for order, owner and orderType, filled at indices 0 to 2 in that order.
        var properties = new JsonPropertyInfo[3];

        // The nested payload property. With Converter null, the converter for PolyOrderPayload is
        // looked up from the options. IgnoreCondition null leaves null handling to the options'
        // defaults.
        var info0 = new JsonPropertyInfoValues<global::Polymarket.Net.Api.PolyOrderPayload>
        {
            // The getter and setter cast the boxed object to PolyPlaceOrderRequest, so passing any
            // other type throws InvalidCastException. The attribute provider finds the CLR
            // property by name and return type only when attributes are requested.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderRequest)obj).Order,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderRequest)obj).Order = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Order",
            JsonPropertyName = "order",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest).GetProperty("Order", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Polymarket.Net.Api.PolyOrderPayload), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        // Index 0 carries the JSON name "order", which is matched when reading.
        properties[0] = JsonMetadataServices.CreatePropertyInfo<global::Polymarket.Net.Api.PolyOrderPayload>(options, info0);

        // Owner is a plain string on the wire, read and written as "owner".
        var info1 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderRequest)obj).Owner,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderRequest)obj).Owner = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Owner",
            JsonPropertyName = "owner",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest).GetProperty("Owner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        // Index 1; a null Owner is allowed by the string? type of the property.
        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

        // OrderType is kept as a raw string, so any text the server sends is accepted unvalidated
        // when reading.
        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderRequest)obj).OrderType,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderRequest)obj).OrderType = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "OrderType",
            JsonPropertyName = "orderType",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderRequest).GetProperty("OrderType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        // Index 2, the last slot of the three; the array is complete after this line.
        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

        return properties;
    }

    /// <summary>
    /// Writes a place-order request in the fixed key order order, owner, orderType, skipping each
    /// null member. For example, with Order null, Owner "x" and OrderType "y", the output holds
    /// only the owner and orderType keys.
    /// </summary>
    private void PolyPlaceOrderRequestSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Net.Api.PolyPlaceOrderRequest value)
    {
        // A null request is written as JSON null so the caller still gets a valid value in its
        // position.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // The nested payload goes through PolyOrderPayloadSerializeHandler, which writes only the
        // value, so its property name is written first.
        global::Polymarket.Net.Api.PolyOrderPayload? valueOrder = value.Order;
        if (valueOrder != null)
        {
            writer.WritePropertyName(PropName_order);
            PolyOrderPayloadSerializeHandler(writer, valueOrder);
        }

        // Plain strings need no nested handler; WriteString emits the key and the escaped value
        // together.
        string? valueOwner = value.Owner;
        if (valueOwner != null)
        {
            writer.WriteString(PropName_owner, valueOwner);
        }

        // The type text is written exactly as held, with no mapping or validation.
        string? valueOrderType = value.OrderType;
        if (valueOrderType != null)
        {
            writer.WriteString(PropName_orderType, valueOrderType);
        }

        // Ends the object; the key order written above is the order a reader sees.
        writer.WriteEndObject();
    }

    /// <summary>
    /// Same lazy cache as the request accessor, stored in _PolyPlaceOrderResponse.
    /// </summary>
    public JsonTypeInfo<PolyPlaceOrderResponse> PolyPlaceOrderResponse
    {
        get => _PolyPlaceOrderResponse ??= (JsonTypeInfo<PolyPlaceOrderResponse>)Options.GetTypeInfo(typeof(PolyPlaceOrderResponse));
    }

    /// <summary>
    /// Builds the response metadata in the same way as the request: helper check first, then
    /// creator, deferred property list and fast writer.
    /// </summary>
    private JsonTypeInfo<PolyPlaceOrderResponse> Create_PolyPlaceOrderResponse(JsonSerializerOptions options)
    {
        // A type info from the helper bypasses everything inside this block.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Net.Api.PolyPlaceOrderResponse>(options, out JsonTypeInfo<global::Polymarket.Net.Api.PolyPlaceOrderResponse> jsonTypeInfo))
        {
            JsonObjectInfoValues<global::Polymarket.Net.Api.PolyPlaceOrderResponse> objectInfo = new()
            {
                ObjectCreator = static () => new global::Polymarket.Net.Api.PolyPlaceOrderResponse(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PolyPlaceOrderResponsePropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                SerializeHandler = PolyPlaceOrderResponseSerializeHandler
            };

            // The type info is created against the options passed in, so each options instance
            // gets its own.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Polymarket.Net.Api.PolyPlaceOrderResponse>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        // Set on every path so the context is recorded as the source of the result.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Six response properties at indices 0 to 5. Every value except Success is a string, so
    /// amounts such as "12.5" stay text and are never parsed into numbers here.
    /// </summary>
    private static JsonPropertyInfo[] PolyPlaceOrderResponsePropInit(JsonSerializerOptions options)
    {
        // The size must match the six assignments below; a mismatch throws or leaves a null slot.
        var properties = new JsonPropertyInfo[6];

        // Success is bool?, so a missing or null "success" in the JSON leaves it null, which is
        // distinct from false.
        var info0 = new JsonPropertyInfoValues<bool?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).Success,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).Success = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Success",
            JsonPropertyName = "success",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetProperty("Success", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool?), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        // Index 0, the only non-string property in this type.
        properties[0] = JsonMetadataServices.CreatePropertyInfo<bool?>(options, info0);

        // The error text is kept as a string and is null when the JSON has no "errorMsg".
        var info1 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).ErrorMsg,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).ErrorMsg = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ErrorMsg",
            JsonPropertyName = "errorMsg",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetProperty("ErrorMsg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

        // The JSON name "orderID" uses a capital ID, and it is matched exactly as given.
        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).OrderID,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).OrderID = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "OrderID",
            JsonPropertyName = "orderID",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetProperty("OrderID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

        // Status is free text; no set of allowed values is enforced when reading.
        var info3 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).Status,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).Status = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Status",
            JsonPropertyName = "status",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        properties[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, info3);

        // Amount fields are declared as string, so a server amount arrives as the exact digits
        // sent, with no rounding by a numeric type.
        var info4 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).MakingAmount,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).MakingAmount = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MakingAmount",
            JsonPropertyName = "makingAmount",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetProperty("MakingAmount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        properties[4] = JsonMetadataServices.CreatePropertyInfo<string>(options, info4);

        // Same string handling as makingAmount, under the JSON name "takingAmount".
        var info5 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse),
            Converter = null,
            Getter = static obj => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).TakingAmount,
            Setter = static (obj, value) => ((global::Polymarket.Net.Api.PolyPlaceOrderResponse)obj).TakingAmount = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "TakingAmount",
            JsonPropertyName = "takingAmount",
            AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPlaceOrderResponse).GetProperty("TakingAmount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Type.EmptyTypes, modifiers: null),
        };

        // The sixth and last slot, index 5.
        properties[5] = JsonMetadataServices.CreatePropertyInfo<string>(options, info5);

        return properties;
    }

    /// <summary>
    /// Writes a response in the fixed key order success, errorMsg, orderID, status, makingAmount,
    /// takingAmount, leaving out each null member. A response with only Success true and OrderID
    /// "x" yields exactly those two keys.
    /// </summary>
    private void PolyPlaceOrderResponseSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Polymarket.Net.Api.PolyPlaceOrderResponse value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        // Only a non-null Success is written, so the output never holds "success": null.
        bool? valueSuccess = value.Success;
        if (valueSuccess != null)
        {
            writer.WritePropertyName(PropName_success);
            // The bool? is written through the NullableBoolean type info rather than WriteBoolean.
            // Because null was ruled out above, this always writes true or false.
            JsonSerializer.Serialize(writer, valueSuccess, NullableBoolean);
        }

        // Each string member below follows the same pattern: read once, skip if null, otherwise
        // write key and value in one call.
        string? valueErrorMsg = value.ErrorMsg;
        if (valueErrorMsg != null)
        {
            writer.WriteString(PropName_errorMsg, valueErrorMsg);
        }

        string? valueOrderID = value.OrderID;
        if (valueOrderID != null)
        {
            writer.WriteString(PropName_orderID, valueOrderID);
        }

        string? valueStatus = value.Status;
        if (valueStatus != null)
        {
            writer.WriteString(PropName_status, valueStatus);
        }

        string? valueMakingAmount = value.MakingAmount;
        if (valueMakingAmount != null)
        {
            writer.WriteString(PropName_makingAmount, valueMakingAmount);
        }

        // Amounts are written as JSON strings, not numbers, which mirrors how they are read.
        string? valueTakingAmount = value.TakingAmount;
        if (valueTakingAmount != null)
        {
            writer.WriteString(PropName_takingAmount, valueTakingAmount);
        }

        // Closes the response object.
        writer.WriteEndObject();
    }

    /// <summary>
    /// Lazy cached accessor for position metadata, stored in _PolyPosition.
    /// </summary>
    public JsonTypeInfo<PolyPosition> PolyPosition
    {
        get => _PolyPosition ??= (JsonTypeInfo<PolyPosition>)Options.GetTypeInfo(typeof(PolyPosition));
    }

    /// <summary>
    /// Builds PolyPosition metadata in the same order of steps as the two order types above.
    /// </summary>
    private JsonTypeInfo<PolyPosition> Create_PolyPosition(JsonSerializerOptions options)
    {
        // When the helper supplies a type info, the creator, property list and fast writer below
        // are not used.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::Polymarket.Net.Api.PolyPosition>(options, out JsonTypeInfo<global::Polymarket.Net.Api.PolyPosition> jsonTypeInfo))
        {
            // A new PolyPosition comes from its parameterless constructor. Its property list is
            // read through PolyPositionPropInit only on first need, and it is written by
            // PolyPositionSerializeHandler.
            JsonObjectInfoValues<global::Polymarket.Net.Api.PolyPosition> objectInfo = new()
            {
                ObjectCreator = static () => new global::Polymarket.Net.Api.PolyPosition(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => PolyPositionPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.PolyPosition).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Type.EmptyTypes, modifiers: null),
                SerializeHandler = PolyPositionSerializeHandler
            };

            // Number handling is left unset at type level on the next line, deferring to the
            // options.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Polymarket.Net.Api.PolyPosition>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        // Records this context as the origin before the type info is returned and cached by the
        // accessor.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
