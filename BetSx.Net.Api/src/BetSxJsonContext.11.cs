/*
 * Supplies System.Text.Json source-generated metadata and fast-path writers for SxNewOrder and
 * SxNewOrders, so the serializer can read, write and build these types without reflecting over
 * their members. SxNewOrderPropInit and SxNewOrdersPropInit build the property descriptors that
 * map each C# property to its camelCase JSON key. Create_SxNewOrders registers SxNewOrders with a
 * parameterless creator, a lazily called property initializer and its own serialize handler.
 * SxNewOrdersSerializeHandler writes the wrapper object and passes the orders list to
 * ListSxNewOrderSerializeHandler. The public SxNewOrders and SxOrder properties cache the
 * JsonTypeInfo resolved through Options in the _SxNewOrders and _SxOrder fields.
 */
namespace BetSx.Net.Api {

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Collections.Generic;

public partial class BetSxJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// Builds the eleven property descriptors the serializer uses for SxNewOrder when it goes
    /// through metadata instead of the fast-path handler. Slots are filled in the same order in
    /// which SxNewOrderSerializeHandler writes the keys, so both paths list properties alike.
    /// </summary>
    private static JsonPropertyInfo[] SxNewOrderPropInit(JsonSerializerOptions options)
    {
        // The array size has to match the number of descriptors assigned below. A property added
        // to SxNewOrder needs a larger array, a new descriptor and a new write in
        // SxNewOrderSerializeHandler; otherwise the index goes out of range or the key is left out
        // of one of the paths.
        var info = new JsonPropertyInfo[11];
        // Each descriptor pairs the C# name with its JSON name, for example MarketHash with
        // marketHash. It supplies typed getter and setter lambdas so values are read and set
        // without reflection. AttributeProviderFactory looks up the PropertyInfo only when
        // attributes are requested.
        var propInfo1 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).MarketHash,
            Setter = static (obj, value) => ((SxNewOrder)obj).MarketHash = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MarketHash",
            JsonPropertyName = "marketHash",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("MarketHash", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // CreatePropertyInfo binds the descriptor to these options, and the string converter is
        // resolved from them because Converter is null.
        info[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo1);
        // Both flags mark MarketHash as non-nullable. The serializer checks them only when the
        // options are set to respect nullable annotations; in that case a null value on write, or
        // a JSON null on read, raises an error instead of passing through.
        info[0].IsGetNullable = false;
        info[0].IsSetNullable = false;
        var propInfo2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).Maker,
            Setter = static (obj, value) => ((SxNewOrder)obj).Maker = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Maker",
            JsonPropertyName = "maker",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("Maker", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Maker uses the same non-nullable string setup as MarketHash.
        info[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo2);
        info[1].IsGetNullable = false;
        info[1].IsSetNullable = false;
        var propInfo3 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).BaseToken,
            Setter = static (obj, value) => ((SxNewOrder)obj).BaseToken = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "BaseToken",
            JsonPropertyName = "baseToken",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("BaseToken", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // BaseToken follows the same string pattern, with null rejected only when nullable
        // annotations are respected.
        info[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo3);
        info[2].IsGetNullable = false;
        info[2].IsSetNullable = false;
        var propInfo4 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).TotalBetSize,
            Setter = static (obj, value) => ((SxNewOrder)obj).TotalBetSize = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "TotalBetSize",
            JsonPropertyName = "totalBetSize",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("TotalBetSize", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // TotalBetSize is stored and sent as a string, not a number, so its digits reach the JSON
        // exactly as the property holds them.
        info[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo4);
        info[3].IsGetNullable = false;
        info[3].IsSetNullable = false;
        var propInfo5 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).PercentageOdds,
            Setter = static (obj, value) => ((SxNewOrder)obj).PercentageOdds = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PercentageOdds",
            JsonPropertyName = "percentageOdds",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("PercentageOdds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // PercentageOdds is also a string, so the serializer does no numeric parsing or formatting
        // on it.
        info[4] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo5);
        info[4].IsGetNullable = false;
        info[4].IsSetNullable = false;
        var propInfo6 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).Salt,
            Setter = static (obj, value) => ((SxNewOrder)obj).Salt = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Salt",
            JsonPropertyName = "salt",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("Salt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Salt is another non-nullable string, written verbatim.
        info[5] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo6);
        info[5].IsGetNullable = false;
        info[5].IsSetNullable = false;
        var propInfo7 = new JsonPropertyInfoValues<long>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).Expiry,
            Setter = static (obj, value) => ((SxNewOrder)obj).Expiry = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Expiry",
            JsonPropertyName = "expiry",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("Expiry", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Expiry is a long, a value type, so no nullability flags apply. It always round-trips as
        // a JSON number, and NumberHandling null means the options decide whether quoted numbers
        // are accepted.
        info[6] = JsonMetadataServices.CreatePropertyInfo<long>(options, propInfo7);
        var propInfo8 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).IsMakerBettingOutcomeOne,
            Setter = static (obj, value) => ((SxNewOrder)obj).IsMakerBettingOutcomeOne = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsMakerBettingOutcomeOne",
            JsonPropertyName = "isMakerBettingOutcomeOne",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("IsMakerBettingOutcomeOne", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };
        // IsMakerBettingOutcomeOne is a bool, so it cannot be null and gets no nullability flags.
        info[7] = JsonMetadataServices.CreatePropertyInfo<bool>(options, propInfo8);
        var propInfo9 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).TimeInForce,
            Setter = static (obj, value) => ((SxNewOrder)obj).TimeInForce = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "TimeInForce",
            JsonPropertyName = "timeInForce",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("TimeInForce", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // TimeInForce is a non-nullable string like the others.
        info[8] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo9);
        info[8].IsGetNullable = false;
        info[8].IsSetNullable = false;
        var propInfo10 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).ClientOrderId,
            Setter = static (obj, value) => ((SxNewOrder)obj).ClientOrderId = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ClientOrderId",
            JsonPropertyName = "clientOrderId",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("ClientOrderId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // Unlike every other string here, ClientOrderId has no IsGetNullable or IsSetNullable set
        // to false after creation. A null client order id therefore passes on write and read even
        // when nullable annotations are respected.
        info[9] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo10);
        var propInfo11 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrder),
            Converter = null,
            Getter = static obj => ((SxNewOrder)obj).OrderSignature,
            Setter = static (obj, value) => ((SxNewOrder)obj).OrderSignature = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "OrderSignature",
            JsonPropertyName = "orderSignature",
            AttributeProviderFactory = static () => typeof(SxNewOrder).GetProperty("OrderSignature", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };
        // OrderSignature is the last slot, index 10, and is marked non-nullable.
        info[10] = JsonMetadataServices.CreatePropertyInfo<string>(options, propInfo11);
        info[10].IsGetNullable = false;
        info[10].IsSetNullable = false;
        // The returned array is the property list for SxNewOrder metadata.
        return info;
    }

    /// <summary>
    /// Fast-path writer that emits an SxNewOrder straight to the writer in one pass, without
    /// walking the descriptors. A null order is written as a JSON null rather than an empty object.
    /// </summary>
    private void SxNewOrderSerializeHandler(Utf8JsonWriter writer, SxNewOrder? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        // Each string property is read once into a local and written only if it is non-null, so
        // null strings leave their key out entirely. For example, an order with ClientOrderId null
        // produces no clientOrderId key.
        writer.WriteStartObject();
        var __value_MarketHash = value.MarketHash;
        if (__value_MarketHash != null)
        {
            // The key comes from the shared PropName_marketHash field instead of a literal, so
            // this writer always uses the same key for the property.
            writer.WriteString(PropName_marketHash, __value_MarketHash);
        }

        var __value_Maker = value.Maker;
        if (__value_Maker != null)
        {
            writer.WriteString(PropName_maker, __value_Maker);
        }

        var __value_BaseToken = value.BaseToken;
        if (__value_BaseToken != null)
        {
            writer.WriteString(PropName_baseToken, __value_BaseToken);
        }

        var __value_TotalBetSize = value.TotalBetSize;
        if (__value_TotalBetSize != null)
        {
            writer.WriteString(PropName_totalBetSize, __value_TotalBetSize);
        }

        var __value_PercentageOdds = value.PercentageOdds;
        if (__value_PercentageOdds != null)
        {
            writer.WriteString(PropName_percentageOdds, __value_PercentageOdds);
        }

        var __value_Salt = value.Salt;
        if (__value_Salt != null)
        {
            writer.WriteString(PropName_salt, __value_Salt);
        }

        // Value-type members are written without a check. An Expiry of 0 still produces
        // "expiry":0, and false produces "isMakerBettingOutcomeOne":false.
        writer.WriteNumber(PropName_expiry, value.Expiry);
        writer.WriteBoolean(PropName_isMakerBettingOutcomeOne, value.IsMakerBettingOutcomeOne);
        var __value_TimeInForce = value.TimeInForce;
        if (__value_TimeInForce != null)
        {
            writer.WriteString(PropName_timeInForce, __value_TimeInForce);
        }

        var __value_ClientOrderId = value.ClientOrderId;
        if (__value_ClientOrderId != null)
        {
            writer.WriteString(PropName_clientOrderId, __value_ClientOrderId);
        }

        // OrderSignature is written last, matching its slot 10 in the descriptor array.
        var __value_OrderSignature = value.OrderSignature;
        if (__value_OrderSignature != null)
        {
            writer.WriteString(PropName_orderSignature, __value_OrderSignature);
        }

        // Closes the object opened above; every path that reaches here has made a matching
        // WriteStartObject call.
        writer.WriteEndObject();
    }

    /// <summary>
    /// Resolves the SxNewOrders type info on first access through Options.GetTypeInfo and stores it
    /// in _SxNewOrders. Later reads return the stored instance without another lookup.
    /// </summary>
    public JsonTypeInfo<SxNewOrders> SxNewOrders => _SxNewOrders ?? (_SxNewOrders = (JsonTypeInfo<SxNewOrders>)Options.GetTypeInfo(typeof(SxNewOrders)));

    /// <summary>
    /// Builds the SxNewOrders type info for the given options. If the options hold a custom
    /// converter for SxNewOrders, TryGetTypeInfoForRuntimeCustomConverter returns a type info that
    /// uses it, and the generated object metadata is skipped.
    /// </summary>
    private JsonTypeInfo<SxNewOrders> Create_SxNewOrders(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<SxNewOrders>(options, out JsonTypeInfo<SxNewOrders> jsonTypeInfo))
        {
            // SxNewOrders is created through its parameterless constructor, and its properties are
            // filled through the setters afterwards. The property initializer is a lambda, so
            // SxNewOrdersPropInit runs only when the metadata is first needed.
            var objectInfo = new JsonObjectInfoValues<SxNewOrders>
            {
                ObjectCreator = static () => new SxNewOrders(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => SxNewOrdersPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                ConstructorAttributeProviderFactory = static () => typeof(SxNewOrders).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                SerializeHandler = SxNewOrdersSerializeHandler
            };
            // CreateObjectInfo combines the creator, the lazy property initializer and
            // SxNewOrdersSerializeHandler into one type info bound to these options.
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<SxNewOrders>(options, objectInfo);
            // With NumberHandling null, the number handling configured on the options applies to
            // this type.
            jsonTypeInfo.NumberHandling = null;
        }

        // OriginatingResolver is set in both branches, including the custom-converter one, so the
        // type info always records this context as its source.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    /// <summary>
    /// Builds the two descriptors for SxNewOrders: the orders list and the waitForOutcome flag.
    /// </summary>
    private static JsonPropertyInfo[] SxNewOrdersPropInit(JsonSerializerOptions options)
    {
        var info = new JsonPropertyInfo[2];
        // Orders is typed as List<SxNewOrder>, so each element is handled through the SxNewOrder
        // metadata or handler above.
        var propInfo1 = new JsonPropertyInfoValues<List<SxNewOrder>>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrders),
            Converter = null,
            Getter = static obj => ((SxNewOrders)obj).Orders,
            Setter = static (obj, value) => ((SxNewOrders)obj).Orders = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Orders",
            JsonPropertyName = "orders",
            AttributeProviderFactory = static () => typeof(SxNewOrders).GetProperty("Orders", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(List<SxNewOrder>), global::System.Array.Empty<global::System.Type>(), null),
        };
        info[0] = JsonMetadataServices.CreatePropertyInfo<List<SxNewOrder>>(options, propInfo1);
        // The list is marked non-nullable; when nullable annotations are respected, a null Orders
        // on write or a JSON null on read raises an error.
        info[0].IsGetNullable = false;
        info[0].IsSetNullable = false;
        var propInfo2 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(SxNewOrders),
            Converter = null,
            Getter = static obj => ((SxNewOrders)obj).WaitForOutcome,
            Setter = static (obj, value) => ((SxNewOrders)obj).WaitForOutcome = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "WaitForOutcome",
            JsonPropertyName = "waitForOutcome",
            AttributeProviderFactory = static () => typeof(SxNewOrders).GetProperty("WaitForOutcome", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };
        // WaitForOutcome is a bool and needs no nullability flags.
        info[1] = JsonMetadataServices.CreatePropertyInfo<bool>(options, propInfo2);
        return info;
    }

    /// <summary>
    /// Fast-path writer for SxNewOrders. A null wrapper becomes a JSON null, and otherwise it
    /// writes the orders array followed by waitForOutcome.
    /// </summary>
    private void SxNewOrdersSerializeHandler(Utf8JsonWriter writer, SxNewOrders? value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        var __value_Orders = value.Orders;
        // A null Orders list leaves the orders key out. A non-null list is written even if it is
        // empty.
        if (__value_Orders != null)
        {
            // The key has to be written before the list handler runs, because the handler then
            // writes the array as that key's single value.
            writer.WritePropertyName(PropName_orders);
            ListSxNewOrderSerializeHandler(writer, __value_Orders);
        }

        // WaitForOutcome is always written, as true or false, after the orders.
        writer.WriteBoolean(PropName_waitForOutcome, value.WaitForOutcome);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Same lazy caching pattern as SxNewOrders: the first access resolves the SxOrder type info
    /// through Options and stores it in _SxOrder.
    /// </summary>
    public JsonTypeInfo<SxOrder> SxOrder => _SxOrder ?? (_SxOrder = (JsonTypeInfo<SxOrder>)Options.GetTypeInfo(typeof(SxOrder)));
}
}
