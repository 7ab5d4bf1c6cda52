/*
 * Supplies System.Text.Json serialization metadata for the stream message types: lists of decimal
 * arrays, market changes, order market changes, order runner changes, runner changes, runner
 * definitions, unmatched orders and strings, plus int, int?, long, long? and string values. Each
 * public property resolves its JsonTypeInfo through Options on first read and caches it in a
 * backing field. Each Create_ method gives a matching converter from options.Converters precedence
 * over the built-in contract, then records this context as OriginatingResolver. The list serialize
 * handlers write a JSON array by passing each element to an element handler or to JsonSerializer
 * with that element's type info, and write null for a null list.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
namespace Betfair.Stock.Stream
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.15.3008")]
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(PropertyNameCaseInsensitive = true, PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString)]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Betfair.Stock.Stream.StreamMessage))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Betfair.Stock.Stream.AuthenticationRequest))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Betfair.Stock.Stream.HeartbeatRequest))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Betfair.Stock.Stream.MarketSubscriptionRequest))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Betfair.Stock.Stream.OrderSubscriptionRequest))]
    public partial class BetfairStreamJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the List&lt;decimal[]&gt; metadata. A converter from options.Converters that
        /// accepts this type replaces the list contract entirely. Otherwise a list contract is
        /// built whose write path is ListDecimalArraySerializeHandler.
        /// </summary>
        private JsonTypeInfo<List<decimal[]>> Create_ListDecimalArray(JsonSerializerOptions options)
        {
            // The converter check runs first so that a registered converter overrides the list
            // handling. On success the returned value info holds only that converter, so none of
            // the collection settings below are applied.
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<decimal[]>>(options, out JsonTypeInfo<List<decimal[]>> jsonTypeInfo))
            {
                // ObjectCreator supplies the empty list that deserialization fills.
                // SerializeHandler is the direct path used when writing.
                var objectInfo = new JsonCollectionInfoValues<List<decimal[]>>()
                {
                    ObjectCreator = static () => new List<decimal[]>(),
                    SerializeHandler = ListDecimalArraySerializeHandler
                };

                // CreateListInfo links decimal[] as the element type, so reading resolves the
                // element metadata through the same options.
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<decimal[]>, decimal[]>(options, objectInfo);
                // Null means the list sets no number-handling override of its own, so the
                // options-level setting applies instead.
                jsonTypeInfo.NumberHandling = null;
            }

            // This runs on both branches, so the metadata names this context as its resolver
            // whether or not a custom converter was found.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes the list without any converter lookup. How each inner array looks in JSON is
        /// decided by DecimalArraySerializeHandler, not here.
        /// </summary>
        private void ListDecimalArraySerializeHandler(Utf8JsonWriter writer, List<decimal[]>? value)
        {
            // A null list becomes the JSON literal null. An empty list falls through and is
            // written as [].
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            // Iterating by index over Count keeps list order; for example, a two-element list is
            // written as [first, second].
            for (int i = 0; i < value.Count; i++)
            {
                DecimalArraySerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Resolved once and stored in _ListMarketChange, so later reads skip the Options lookup.
        /// The cast assumes Options returns metadata of exactly this generic type for
        /// typeof(List&lt;MarketChange&gt;).
        /// </summary>
        public JsonTypeInfo<List<MarketChange>> ListMarketChange => _ListMarketChange ??= (JsonTypeInfo<List<MarketChange>>)Options.GetTypeInfo(typeof(List<MarketChange>));

        /// <summary>
        /// Same steps as Create_ListDecimalArray, with MarketChange as the element type and
        /// ListMarketChangeSerializeHandler as the write path.
        /// </summary>
        private JsonTypeInfo<List<MarketChange>> Create_ListMarketChange(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<MarketChange>>(options, out JsonTypeInfo<List<MarketChange>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<MarketChange>>()
                {
                    ObjectCreator = static () => new List<MarketChange>(),
                    SerializeHandler = ListMarketChangeSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<MarketChange>, MarketChange>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListMarketChangeSerializeHandler(Utf8JsonWriter writer, List<MarketChange>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Each element is written by MarketChangeSerializeHandler directly rather than
                // through JsonSerializer, so the whole list stays on the handler path.
                MarketChangeSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached in _ListOrderMarketChange after the first read, in the same way as
        /// ListMarketChange.
        /// </summary>
        public JsonTypeInfo<List<OrderMarketChange>> ListOrderMarketChange => _ListOrderMarketChange ??= (JsonTypeInfo<List<OrderMarketChange>>)Options.GetTypeInfo(typeof(List<OrderMarketChange>));

        /// <summary>
        /// A converter registered for List&lt;OrderMarketChange&gt; wins over the list contract
        /// built below.
        /// </summary>
        private JsonTypeInfo<List<OrderMarketChange>> Create_ListOrderMarketChange(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<OrderMarketChange>>(options, out JsonTypeInfo<List<OrderMarketChange>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<OrderMarketChange>>()
                {
                    ObjectCreator = static () => new List<OrderMarketChange>(),
                    SerializeHandler = ListOrderMarketChangeSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<OrderMarketChange>, OrderMarketChange>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListOrderMarketChangeSerializeHandler(Utf8JsonWriter writer, List<OrderMarketChange>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Elements go straight to OrderMarketChangeSerializeHandler. A null list yields
                // null, and an empty one yields [].
                OrderMarketChangeSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached in _ListOrderRunnerChange after the first read.
        /// </summary>
        public JsonTypeInfo<List<OrderRunnerChange>> ListOrderRunnerChange => _ListOrderRunnerChange ??= (JsonTypeInfo<List<OrderRunnerChange>>)Options.GetTypeInfo(typeof(List<OrderRunnerChange>));

        /// <summary>
        /// Builds the list contract whose elements are OrderRunnerChange and whose write path is
        /// ListOrderRunnerChangeSerializeHandler.
        /// </summary>
        private JsonTypeInfo<List<OrderRunnerChange>> Create_ListOrderRunnerChange(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<OrderRunnerChange>>(options, out JsonTypeInfo<List<OrderRunnerChange>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<OrderRunnerChange>>()
                {
                    ObjectCreator = static () => new List<OrderRunnerChange>(),
                    SerializeHandler = ListOrderRunnerChangeSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<OrderRunnerChange>, OrderRunnerChange>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListOrderRunnerChangeSerializeHandler(Utf8JsonWriter writer, List<OrderRunnerChange>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Each OrderRunnerChange is written by its own handler, in list order.
                OrderRunnerChangeSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached in _ListRunnerChange after the first read.
        /// </summary>
        public JsonTypeInfo<List<RunnerChange>> ListRunnerChange => _ListRunnerChange ??= (JsonTypeInfo<List<RunnerChange>>)Options.GetTypeInfo(typeof(List<RunnerChange>));

        /// <summary>
        /// Builds the List&lt;RunnerChange&gt; contract, unless options.Converters holds a
        /// converter for that type.
        /// </summary>
        private JsonTypeInfo<List<RunnerChange>> Create_ListRunnerChange(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<RunnerChange>>(options, out JsonTypeInfo<List<RunnerChange>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<RunnerChange>>()
                {
                    ObjectCreator = static () => new List<RunnerChange>(),
                    SerializeHandler = ListRunnerChangeSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<RunnerChange>, RunnerChange>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListRunnerChangeSerializeHandler(Utf8JsonWriter writer, List<RunnerChange>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // RunnerChangeSerializeHandler writes each element in place inside the open array.
                RunnerChangeSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached in _ListRunnerDefinition after the first read.
        /// </summary>
        public JsonTypeInfo<List<RunnerDefinition>> ListRunnerDefinition => _ListRunnerDefinition ??= (JsonTypeInfo<List<RunnerDefinition>>)Options.GetTypeInfo(typeof(List<RunnerDefinition>));

        /// <summary>
        /// Builds the List&lt;RunnerDefinition&gt; contract, whose write path is
        /// ListRunnerDefinitionSerializeHandler.
        /// </summary>
        private JsonTypeInfo<List<RunnerDefinition>> Create_ListRunnerDefinition(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<RunnerDefinition>>(options, out JsonTypeInfo<List<RunnerDefinition>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<RunnerDefinition>>()
                {
                    ObjectCreator = static () => new List<RunnerDefinition>(),
                    SerializeHandler = ListRunnerDefinitionSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<RunnerDefinition>, RunnerDefinition>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListRunnerDefinitionSerializeHandler(Utf8JsonWriter writer, List<RunnerDefinition>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Unlike the change lists, each RunnerDefinition is written through
                // JsonSerializer.Serialize with the RunnerDefinition type info, so whatever
                // contract or converter that metadata carries is used for every element.
                JsonSerializer.Serialize(writer, value[i], RunnerDefinition);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached in _ListUnmatchedOrder after the first read.
        /// </summary>
        public JsonTypeInfo<List<UnmatchedOrder>> ListUnmatchedOrder => _ListUnmatchedOrder ??= (JsonTypeInfo<List<UnmatchedOrder>>)Options.GetTypeInfo(typeof(List<UnmatchedOrder>));

        /// <summary>
        /// Builds the List&lt;UnmatchedOrder&gt; contract, unless options.Converters holds a
        /// converter for that type.
        /// </summary>
        private JsonTypeInfo<List<UnmatchedOrder>> Create_ListUnmatchedOrder(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<UnmatchedOrder>>(options, out JsonTypeInfo<List<UnmatchedOrder>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<UnmatchedOrder>>()
                {
                    ObjectCreator = static () => new List<UnmatchedOrder>(),
                    SerializeHandler = ListUnmatchedOrderSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<UnmatchedOrder>, UnmatchedOrder>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListUnmatchedOrderSerializeHandler(Utf8JsonWriter writer, List<UnmatchedOrder>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Each order is written through JsonSerializer with the UnmatchedOrder metadata,
                // in the same way as the runner definitions.
                JsonSerializer.Serialize(writer, value[i], UnmatchedOrder);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached in _ListString after the first read.
        /// </summary>
        public JsonTypeInfo<List<string>> ListString => _ListString ??= (JsonTypeInfo<List<string>>)Options.GetTypeInfo(typeof(List<string>));

        /// <summary>
        /// The element type is string, so reading each element resolves the string metadata through
        /// the same options.
        /// </summary>
        private JsonTypeInfo<List<string>> Create_ListString(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<List<string>>(options, out JsonTypeInfo<List<string>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<List<string>>()
                {
                    ObjectCreator = static () => new List<string>(),
                    SerializeHandler = ListStringSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<List<string>, string>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void ListStringSerializeHandler(Utf8JsonWriter writer, List<string>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Strings are written directly. A null entry passed to WriteStringValue is written
                // as the JSON literal null.
                writer.WriteStringValue(value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Metadata for int, cached in _Int32 after the first read.
        /// </summary>
        public JsonTypeInfo<int> Int32 => _Int32 ??= (JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int));

        private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
            {
                // Int32Converter is the built-in converter for int. The class-level
                // AllowReadingFromString setting lets a quoted number such as "42" be read as 42.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for int?, cached in _NullableInt32 after the first read.
        /// </summary>
        public JsonTypeInfo<int?> NullableInt32 => _NullableInt32 ??= (JsonTypeInfo<int?>)Options.GetTypeInfo(typeof(int?));

        private JsonTypeInfo<int?> Create_NullableInt32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int?>(options, out JsonTypeInfo<int?> jsonTypeInfo))
            {
                // GetNullableConverter builds the int? converter from the int handling that
                // options resolves, so JSON null maps to null and any other value is read as an
                // int.
                JsonConverter<int?> converter = JsonMetadataServices.GetNullableConverter<int>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int?>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for long, cached in _Int64 after the first read.
        /// </summary>
        public JsonTypeInfo<long> Int64 => _Int64 ??= (JsonTypeInfo<long>)Options.GetTypeInfo(typeof(long));

        private JsonTypeInfo<long> Create_Int64(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<long>(options, out JsonTypeInfo<long> jsonTypeInfo))
            {
                // Int64Converter is the built-in converter for long and is used when no registered
                // converter accepts long.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long>(options, JsonMetadataServices.Int64Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for long?, cached in _NullableInt64 after the first read.
        /// </summary>
        public JsonTypeInfo<long?> NullableInt64 => _NullableInt64 ??= (JsonTypeInfo<long?>)Options.GetTypeInfo(typeof(long?));

        private JsonTypeInfo<long?> Create_NullableInt64(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<long?>(options, out JsonTypeInfo<long?> jsonTypeInfo))
            {
                // This wraps the long handling from options in the same way as the int? case.
                JsonConverter<long?> converter = JsonMetadataServices.GetNullableConverter<long>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long?>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for string, cached in _String after the first read.
        /// </summary>
        public JsonTypeInfo<string> String => _String ??= (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string));

        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                // StringConverter is the built-in converter for string and is used when no
                // registered converter accepts string.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Returns s_defaultOptions, which the base context uses as the template for Options when
        /// no options object is passed in.
        /// </summary>
        protected override JsonSerializerOptions? GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Passing null leaves the base to build Options from GeneratedSerializerOptions.
        /// </summary>
        public BetfairStreamJsonContext() : base(null)
        {
        }

        /// <summary>
        /// Binds the caller's options to this context. Their Converters list is the one searched by
        /// TryGetTypeInfoForRuntimeCustomConverter.
        /// </summary>
        public BetfairStreamJsonContext(JsonSerializerOptions options) : base(options)
        {
        }

        /// <summary>
        /// Returns true with a plain value contract around the first matching converter, which
        /// bypasses any collection or object contract for the type. On false, the out value is
        /// null! only to satisfy the out rule, and callers must not read it.
        /// </summary>
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            jsonTypeInfo = null!;
            return false;
        }

        private static JsonConverter? GetRuntimeConverterForType(Type type, JsonSerializerOptions options)
        {
            // Converters are checked in registration order, so the first one whose CanConvert
            // accepts the type wins; for example, with two converters that both accept long, the
            // earlier one is used.
            for (int i = 0; i < options.Converters.Count; i++)
            {
                // The {} pattern skips null entries in the converter list.
                if (options.Converters[i] is {} converter && converter.CanConvert(type))
                {
                    // CanConvert was just checked, so ExpandConverter skips a second check.
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            // Null tells the caller to build the built-in metadata.
            return null;
        }

        /// <summary>
        /// Turns a converter into one usable for exactly this type, expanding a factory when
        /// needed.
        /// </summary>
        private static JsonConverter ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            // With validation on, a converter that rejects the type throws
            // InvalidOperationException naming both the converter and the type.
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            // A factory is asked for a concrete converter for this type. Because the result is not
            // expanded again, a null result or another factory is rejected with an exception.
            if (converter is JsonConverterFactory factory)
            {
                converter = factory.CreateConverter(type, options)!;
                if (converter is null or JsonConverterFactory)
                    throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
            }

            return converter;
        }

        /// <summary>
        /// Gets a converter for T? from one registered for T or for T?.
        /// </summary>
        private static JsonConverter<TJsonMetadataType?> GetConverterForNullableProperty<TJsonMetadataType>(JsonConverter converter, JsonSerializerOptions options)
            where TJsonMetadataType : struct
        {
            // A converter that accepts T? itself is used as is, after factory expansion.
            if (converter.CanConvert(typeof(TJsonMetadataType?)))
            {
                return (JsonConverter<TJsonMetadataType?>)ExpandConverter(typeof(TJsonMetadataType?), converter, options, validateCanConvert: false);
            }

            // Otherwise the converter is expanded for T with validation, so an incompatible one
            // throws. The result is then wrapped, so JSON null maps to null and other values go
            // through the T converter; for example, an int converter yields an int? converter.
            converter = ExpandConverter(typeof(TJsonMetadataType), converter, options);
            return JsonMetadataServices.GetNullableConverter<TJsonMetadataType>(JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter));
        }

        /// <summary>
        /// Answers type queries through Options and returns null, rather than throwing, for a type
        /// that Options cannot resolve.
        /// </summary>
        public override JsonTypeInfo? GetTypeInfo(Type type)
        {
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }
    }
}
