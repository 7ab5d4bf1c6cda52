/*
 * Describes two models to System.Text.Json so they can be read and written without runtime
 * reflection over their members. Each type has a property initializer that lists its JSON
 * properties with typed getters and setters, and a serialize handler that writes an instance
 * straight to a Utf8JsonWriter. The public SxLiveScore and SxMarket properties fetch a type's
 * JsonTypeInfo from Options once and cache it in a backing field. Create_SxLiveScore builds that
 * JsonTypeInfo and links the property initializer and the serialize handler to it. The PropName_*
 * fields and the NullableInt32 and NullableInt64 type infos it relies on are declared elsewhere in
 * this partial class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace BetSx.Net.Api
{
    public partial class BetSxJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the property metadata for SxLimits, in the order orderSizeMinimumBaseUnits,
        /// minRestingOrderSizeBaseUnits, maxCreateOrders, maxCancelOrders. Deserialization uses
        /// these entries to match JSON names and assign values through the setters. The same four
        /// names appear, in the same order, in SxLimitsSerializeHandler, so a renamed or added
        /// member has to be changed in both places.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] SxLimitsPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The array length of 4 must equal the number of slots filled below. A larger size
            // would leave a null entry, and a smaller one would throw IndexOutOfRangeException at
            // the last assignment.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[4];
            // The generic argument decimal must match the property's declared type, because the
            // getter and setter lambdas are typed against it.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<decimal> info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<decimal>()
            {
                // These flags describe the CLR member as a public, non-virtual property. Converter
                // is null, so the decimal converter found through options is used, and
                // NumberHandling is null, so the options-wide number handling applies.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLimits),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLimits)obj).OrderSizeMinimumBaseUnits,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLimits)obj).OrderSizeMinimumBaseUnits = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "OrderSizeMinimumBaseUnits",
                JsonPropertyName = "orderSizeMinimumBaseUnits",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLimits).GetProperty("OrderSizeMinimumBaseUnits", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(decimal), global::System.Array.Empty<global::System.Type>(), null),
            };
            // CreatePropertyInfo binds the description to these options. The resulting
            // JsonPropertyInfo belongs to this options instance only.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // Second decimal property. It follows the same pattern as info0, with its own JSON
            // name.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<decimal> info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<decimal>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLimits),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLimits)obj).MinRestingOrderSizeBaseUnits,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLimits)obj).MinRestingOrderSizeBaseUnits = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinRestingOrderSizeBaseUnits",
                JsonPropertyName = "minRestingOrderSizeBaseUnits",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLimits).GetProperty("MinRestingOrderSizeBaseUnits", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(decimal), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);
            // The two order-count properties are plain int. A JSON value that has a fraction or
            // lies outside the Int32 range fails to deserialize, unless the options' number
            // handling allows it.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int> info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLimits),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLimits)obj).MaxCreateOrders,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLimits)obj).MaxCreateOrders = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxCreateOrders",
                JsonPropertyName = "maxCreateOrders",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLimits).GetProperty("MaxCreateOrders", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);
            // Last entry, which fills index 3, the final slot of the four-element array.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int> info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLimits),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLimits)obj).MaxCancelOrders,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLimits)obj).MaxCancelOrders = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxCancelOrders",
                JsonPropertyName = "maxCancelOrders",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLimits).GetProperty("MaxCancelOrders", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);
            // The returned array is the complete property set for SxLimits. A JSON property not
            // listed here is skipped on read, or handled according to the options.
            return properties;
        }

        /// <summary>
        /// Writes an SxLimits object directly, without going through the per-property metadata. A
        /// null instance becomes the JSON literal null instead of an empty object.
        /// </summary>
        private void SxLimitsSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::BetSx.Net.Api.SxLimits value)
        {
            // The null check comes before WriteStartObject, so a null never produces a half-open
            // object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            // All four members are value types, so every one is always written and none is
            // skipped. For example, values 10, 5, 3 and 1 produce
            // {"orderSizeMinimumBaseUnits":10,"minRestingOrderSizeBaseUnits":5,"maxCreateOrders":3,"maxCancelOrders":1}.
            writer.WriteStartObject();
            // WriteNumber on a decimal writes the value as a JSON number, not a quoted string,
            // whatever number handling the options specify.
            writer.WriteNumber(PropName_orderSizeMinimumBaseUnits, value.OrderSizeMinimumBaseUnits);
            writer.WriteNumber(PropName_minRestingOrderSizeBaseUnits, value.MinRestingOrderSizeBaseUnits);
            writer.WriteNumber(PropName_maxCreateOrders, value.MaxCreateOrders);
            writer.WriteNumber(PropName_maxCancelOrders, value.MaxCancelOrders);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Gives typed access to the SxLiveScore metadata. The first read resolves it through
        /// Options, which ends up in Create_SxLiveScore unless a custom converter takes over, and
        /// later reads return the cached field.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::BetSx.Net.Api.SxLiveScore> SxLiveScore
        {
            // The ??= stores the resolved info in _SxLiveScore. After that the cast and the
            // GetTypeInfo call run only while the field is still null.
            get => _SxLiveScore ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::BetSx.Net.Api.SxLiveScore>)Options.GetTypeInfo(typeof(global::BetSx.Net.Api.SxLiveScore));
        }

        /// <summary>
        /// Returns the JsonTypeInfo for SxLiveScore under the given options. A converter registered
        /// in the options for this type takes precedence over the object metadata built here.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::BetSx.Net.Api.SxLiveScore> Create_SxLiveScore(global::System.Text.Json.JsonSerializerOptions options)
        {
            // When the options carry a custom converter for SxLiveScore, the info wraps that
            // converter and the whole object-metadata block below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::BetSx.Net.Api.SxLiveScore>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::BetSx.Net.Api.SxLiveScore> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::BetSx.Net.Api.SxLiveScore> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::BetSx.Net.Api.SxLiveScore>
                {
                    // Deserialization creates an empty SxLiveScore with the parameterless
                    // constructor and then assigns each property through its setter. For that
                    // reason no parameterized creator or constructor-parameter metadata is given.
                    ObjectCreator = static () => new global::BetSx.Net.Api.SxLiveScore(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => SxLiveScorePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = SxLiveScoreSerializeHandler
                };

                // CreateObjectInfo joins the creator, the lazy property list and SerializeHandler
                // into a single info for these options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::BetSx.Net.Api.SxLiveScore>(options, objectInfo);
                // A null NumberHandling means the type sets no number handling of its own, and the
                // options' setting applies.
                jsonTypeInfo.NumberHandling = null;
            }

            // OriginatingResolver is set on both paths, the converter path and the object path.
            // This records that the info came from this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Builds the nine property entries of SxLiveScore. Every one is a reference type or a
        /// nullable value type, so a JSON null or an absent member leaves the property null. The
        /// order here matches SxLiveScoreSerializeHandler.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] SxLiveScorePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The size 9 must match the number of entries from info0 to info8.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[9];
            // EventId is the only property whose JSON name is not just its own name in camel case.
            // It is read from and written to "sportXeventId", so incoming JSON that has "eventId"
            // does not populate it.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?> info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).EventId,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).EventId = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EventId",
                JsonPropertyName = "sportXeventId",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("EventId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            // TeamOneScore is int?, so a JSON null or a missing member leaves it null, and a whole
            // number within the Int32 range sets it.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?> info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).TeamOneScore,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).TeamOneScore = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TeamOneScore",
                JsonPropertyName = "teamOneScore",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("TeamOneScore", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);
            // Same shape as TeamOneScore, for the second team.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?> info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).TeamTwoScore,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).TeamTwoScore = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TeamTwoScore",
                JsonPropertyName = "teamTwoScore",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("TeamTwoScore", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);
            // CurrentPeriod is kept as free text. No parsing or validation of the period happens
            // here.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?> info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).CurrentPeriod,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).CurrentPeriod = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CurrentPeriod",
                JsonPropertyName = "currentPeriod",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("CurrentPeriod", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);
            // PeriodTime is a string as well, so a clock value is stored exactly as the JSON sends
            // it.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?> info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).PeriodTime,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).PeriodTime = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PeriodTime",
                JsonPropertyName = "periodTime",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("PeriodTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);
            // SportId is an int?, so a value outside the Int32 range fails to deserialize instead
            // of being truncated.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?> info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).SportId,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).SportId = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SportId",
                JsonPropertyName = "sportId",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("SportId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(int?), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);
            // LeagueId is long?, so it holds ids past the Int32 limit, for example 3000000000.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<long?> info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<long?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).LeagueId,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).LeagueId = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LeagueId",
                JsonPropertyName = "leagueId",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("LeagueId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long?), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);
            // Periods is a List of SxPeriod. The list and its elements are read and written with
            // the metadata for those types that the options resolve.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPeriod>?> info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPeriod>?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).Periods,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).Periods = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Periods",
                JsonPropertyName = "periods",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("Periods", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPeriod>), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info7);
            // Extra is declared as a string, so a JSON string is stored unchanged.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?> info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::BetSx.Net.Api.SxLiveScore),
                Converter = null,
                Getter = static obj => ((global::BetSx.Net.Api.SxLiveScore)obj).Extra,
                Setter = static (obj, value) => ((global::BetSx.Net.Api.SxLiveScore)obj).Extra = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Extra",
                JsonPropertyName = "extra",
                AttributeProviderFactory = static () => typeof(global::BetSx.Net.Api.SxLiveScore).GetProperty("Extra", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            // Index 8 fills the final slot, which completes the nine entries declared above.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info8);
            return properties;
        }

        /// <summary>
        /// Writes an SxLiveScore directly. Unlike SxLimitsSerializeHandler, it omits any property
        /// whose value is null instead of writing a JSON null.
        /// </summary>
        private void SxLiveScoreSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::BetSx.Net.Api.SxLiveScore value)
        {
            // A null instance becomes the JSON literal null, and no object is started.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            // For example, an instance with only EventId "abc" and TeamOneScore 2 set produces
            // {"sportXeventId":"abc","teamOneScore":2}.
            writer.WriteStartObject();

            // Each property is read once into a local, so the value checked for null is the same
            // value that is written.
            string? valueId = value.EventId;
            if (valueId != null)
            {
                // The name written here is the one held in PropName_sportXeventId. It must stay in
                // step with the "sportXeventId" mapping in SxLiveScorePropInit, or a round trip
                // would lose EventId.
                writer.WriteString(PropName_sportXeventId, valueId);
            }

            global::System.Nullable<int> valueTeamOneScore = value.TeamOneScore;
            // A null score is left out of the output entirely. Readers therefore see a missing
            // member, not "teamOneScore": null.
            if (valueTeamOneScore != null)
            {
                writer.WritePropertyName(PropName_teamOneScore);
                // The property name has already been written, so Serialize writes only the value,
                // using the NullableInt32 type info. Because the value is known to be non-null
                // here, the output is a number.
                global::System.Text.Json.JsonSerializer.Serialize(writer, valueTeamOneScore, NullableInt32);
            }

            global::System.Nullable<int> valueTeamTwoScore = value.TeamTwoScore;
            if (valueTeamTwoScore != null)
            {
                writer.WritePropertyName(PropName_teamTwoScore);
                // Same path as TeamOneScore, using the same NullableInt32 info.
                global::System.Text.Json.JsonSerializer.Serialize(writer, valueTeamTwoScore, NullableInt32);
            }

            string? valueCurrentPeriod = value.CurrentPeriod;
            if (valueCurrentPeriod != null)
            {
                // A string that is empty but not null is still written, as "".
                writer.WriteString(PropName_currentPeriod, valueCurrentPeriod);
            }

            string? valuePeriodTime = value.PeriodTime;
            if (valuePeriodTime != null)
            {
                // PeriodTime follows the same rule: it is skipped only when null.
                writer.WriteString(PropName_periodTime, valuePeriodTime);
            }

            global::System.Nullable<int> valueSportId = value.SportId;
            if (valueSportId != null)
            {
                writer.WritePropertyName(PropName_sportId);
                // SportId is written through NullableInt32, like the scores.
                global::System.Text.Json.JsonSerializer.Serialize(writer, valueSportId, NullableInt32);
            }

            global::System.Nullable<long> valueLeagueId = value.LeagueId;
            if (valueLeagueId != null)
            {
                writer.WritePropertyName(PropName_leagueId);
                // LeagueId uses NullableInt64 because the property is long?.
                global::System.Text.Json.JsonSerializer.Serialize(writer, valueLeagueId, NullableInt64);
            }

            global::System.Collections.Generic.List<global::BetSx.Net.Api.SxPeriod>? valuePeriods = value.Periods;
            // An empty list is not null, so it is still written and passed to
            // ListSxPeriodSerializeHandler. Only a null list is left out.
            if (valuePeriods != null)
            {
                writer.WritePropertyName(PropName_periods);
                // The list's elements are written by ListSxPeriodSerializeHandler, directly after
                // the property name.
                ListSxPeriodSerializeHandler(writer, valuePeriods);
            }

            string? valueExtra = value.Extra;
            if (valueExtra != null)
            {
                // Extra is written last, just before the object closes, and only when it is not
                // null.
                writer.WriteString(PropName_extra, valueExtra);
            }

            // The closing brace is always written once WriteStartObject has run, even when every
            // property was skipped, giving {}.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Lazily resolves and caches the SxMarket metadata in _SxMarket, in the same way as the
        /// SxLiveScore property above.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::BetSx.Net.Api.SxMarket> SxMarket
        {
            get => _SxMarket ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::BetSx.Net.Api.SxMarket>)Options.GetTypeInfo(typeof(global::BetSx.Net.Api.SxMarket));
        }
    }
}
