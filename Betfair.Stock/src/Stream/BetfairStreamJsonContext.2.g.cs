#pragma warning disable CS0162 // Unreachable code
#pragma warning disable CS0219 // Variable assigned but never used
#pragma warning disable CS8605 // Unboxing a possibly null value.
#pragma warning disable CS8632 // The annotation for nullable reference types should only be used in code within a '#nullable' annotations context
#pragma warning disable CS8765 // Nullability mismatch (possibly null due to [DisallowNull]/[MaybeNull] attributes)

namespace Betfair.Stock.Stream
{
    public partial class BetfairStreamJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] OrderSubscriptionRequestPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[4];
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.OrderSubscriptionRequest)obj).Op,
                Setter = static (obj, value) => { throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."); },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Op",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest).GetProperty("Op", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.OrderSubscriptionRequest)obj).Id,
                Setter = static (obj, value) => { throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."); },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info1);
            properties[1].IsRequired = true;
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Betfair.Stock.Stream.OrderFilter>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.OrderSubscriptionRequest)obj).OrderFilter,
                Setter = static (obj, value) => { throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."); },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "OrderFilter",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest).GetProperty("OrderFilter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Betfair.Stock.Stream.OrderFilter), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Betfair.Stock.Stream.OrderFilter>(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.OrderSubscriptionRequest)obj).SegmentationEnabled,
                Setter = static (obj, value) => { throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."); },
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SegmentationEnabled",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest).GetProperty("SegmentationEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info3);
            return properties;
        }
        private void OrderSubscriptionRequestSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Betfair.Stock.Stream.OrderSubscriptionRequest? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            string? __value_Op = value.Op;
            if (__value_Op != null)
            {
                writer.WriteString(PropName_op, __value_Op);
            }
            writer.WriteNumber(PropName_id, value.Id);
            global::Betfair.Stock.Stream.OrderFilter? __value_OrderFilter = value.OrderFilter;
            if (__value_OrderFilter != null)
            {
                writer.WritePropertyName(PropName_orderFilter);
                OrderFilterSerializeHandler(writer, __value_OrderFilter);
            }
            writer.WriteBoolean(PropName_segmentationEnabled, value.SegmentationEnabled);
            writer.WriteEndObject();
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] OrderSubscriptionRequestCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "Op",
                ParameterType = typeof(string),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Id",
                ParameterType = typeof(int),
                Position = 1,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "OrderFilter",
                ParameterType = typeof(global::Betfair.Stock.Stream.OrderFilter),
                Position = 2,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "SegmentationEnabled",
                ParameterType = typeof(bool),
                Position = 3,
                IsNullable = false,
                IsMemberInitializer = true,
            },
        };

        /// <summary>
        /// Gets the JsonTypeInfo for <see cref="global::Betfair.Stock.Stream.RunnerChange"/>.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerChange> RunnerChange
        {
            get => _RunnerChange ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerChange>)Options.GetTypeInfo(typeof(global::Betfair.Stock.Stream.RunnerChange));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerChange> Create_RunnerChange(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Betfair.Stock.Stream.RunnerChange>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerChange> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.RunnerChange>
                {
                    ObjectCreator = static () => new global::Betfair.Stock.Stream.RunnerChange(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => RunnerChangePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = RunnerChangeSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Betfair.Stock.Stream.RunnerChange>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] RunnerChangePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[7];
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<long>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Id,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Id = value!,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(long), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<long>(options, info0);
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<decimal>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Hc,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Hc = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Hc",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Hc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::System.Nullable<decimal>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<decimal>>(options, info1);
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<decimal[]>?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Atb,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Atb = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Atb",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Atb", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::System.Collections.Generic.List<decimal[]>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<decimal[]>?>(options, info2);
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<decimal[]>?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Atl,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Atl = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Atl",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Atl", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::System.Collections.Generic.List<decimal[]>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<decimal[]>?>(options, info3);
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<decimal[]>?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Trd,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Trd = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Trd",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Trd", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::System.Collections.Generic.List<decimal[]>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<decimal[]>?>(options, info4);
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<decimal>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Ltp,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Ltp = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Ltp",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Ltp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::System.Nullable<decimal>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<decimal>>(options, info5);
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Nullable<decimal>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Betfair.Stock.Stream.RunnerChange),
                Converter = null,
                Getter = static obj => ((global::Betfair.Stock.Stream.RunnerChange)obj).Tv,
                Setter = static (obj, value) => ((global::Betfair.Stock.Stream.RunnerChange)obj).Tv = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Tv",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerChange).GetProperty("Tv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::System.Nullable<decimal>), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Nullable<decimal>>(options, info6);
            return properties;
        }
        private void RunnerChangeSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Betfair.Stock.Stream.RunnerChange? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WriteNumber(PropName_id, value.Id);
            global::System.Nullable<decimal> __value_Hc = value.Hc;
            if (__value_Hc.HasValue)
            {
                writer.WritePropertyName(PropName_hc);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Hc, NullableDecimal);
            }
            global::System.Collections.Generic.List<decimal[]>? __value_Atb = value.Atb;
            if (__value_Atb != null)
            {
                writer.WritePropertyName(PropName_atb);
                ListDecimalArraySerializeHandler(writer, __value_Atb);
            }
            global::System.Collections.Generic.List<decimal[]>? __value_Atl = value.Atl;
            if (__value_Atl != null)
            {
                writer.WritePropertyName(PropName_atl);
                ListDecimalArraySerializeHandler(writer, __value_Atl);
            }
            global::System.Collections.Generic.List<decimal[]>? __value_Trd = value.Trd;
            if (__value_Trd != null)
            {
                writer.WritePropertyName(PropName_trd);
                ListDecimalArraySerializeHandler(writer, __value_Trd);
            }
            global::System.Nullable<decimal> __value_Ltp = value.Ltp;
            if (__value_Ltp.HasValue)
            {
                writer.WritePropertyName(PropName_ltp);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Ltp, NullableDecimal);
            }
            global::System.Nullable<decimal> __value_Tv = value.Tv;
            if (__value_Tv.HasValue)
            {
                writer.WritePropertyName(PropName_tv);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Tv, NullableDecimal);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Gets the JsonTypeInfo for <see cref="global::Betfair.Stock.Stream.RunnerDefinition"/>.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerDefinition> RunnerDefinition
        {
            get => _RunnerDefinition ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerDefinition>)Options.GetTypeInfo(typeof(global::Betfair.Stock.Stream.RunnerDefinition));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerDefinition> Create_RunnerDefinition(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Betfair.Stock.Stream.RunnerDefinition>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Betfair.Stock.Stream.RunnerDefinition> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Betfair.Stock.Stream.RunnerDefinition>
                {
                    ObjectCreator = static () => new global::Betfair.Stock.Stream.RunnerDefinition(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => RunnerDefinitionPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Betfair.Stock.Stream.RunnerDefinition).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = RunnerDefinitionSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Betfair.Stock.Stream.RunnerDefinition>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CS0162 // Unreachable code
#pragma warning restore CS0219 // Variable assigned but never used
#pragma warning restore CS8605 // Unboxing a possibly null value.
#pragma warning restore CS8632 // The annotation for nullable reference types should only be used in code within a '#nullable' annotations context
#pragma warning restore CS8765 // Nullability mismatch (possibly null due to [DisallowNull]/[MaybeNull] attributes)
