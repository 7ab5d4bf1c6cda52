/*
 * Supplies System.Text.Json with serialization metadata for lists of API models, for date and
 * integer values, for object and for string. Each public property fetches its metadata from
 * Options on first use and caches it in a field. The Create_ methods each build the metadata for
 * one type. They first look for a converter registered on the options and use it if found.
 * Otherwise they build list or value metadata, and the list writers turn each list into a JSON
 * array by passing every element to a handler for that element's type. GetTypeInfo looks types up
 * through Options and returns null for any type it cannot resolve.
 */
using System;
using System.Buffers;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

namespace SyvoBex.Net.Api
{
    public partial class BetDexJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// The source-generated options for this context (defined using <see cref="JsonSourceGenerationOptionsAttribute"/>).
        /// </summary>
        protected override JsonSerializerOptions? GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Passes null to the base constructor instead of an options instance; the properties below
        /// still read their metadata through the base class's Options.
        /// </summary>
        public BetDexJsonContext() : base(null)
        {
        }

        /// <summary>
        /// Ties the context to options supplied by the caller, so the converters registered in
        /// options.Converters are the ones TryGetTypeInfoForRuntimeCustomConverter searches.
        /// </summary>
        public BetDexJsonContext(JsonSerializerOptions options) : base(options)
        {
        }

        /// <summary>
        /// Lets a converter registered on the options override the built-in metadata for
        /// TJsonMetadataType. If one is found, the type is described as a plain value handled
        /// entirely by that converter, and the method returns true. Otherwise jsonTypeInfo is null
        /// and the method returns false, which tells the caller to build its own metadata.
        /// </summary>
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            // The search covers the options passed in, not any fixed set, so two contexts with
            // different options can resolve the same type differently.
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);

            if (converter != null)
            {
                // CreateValueInfo treats the converter's output as opaque, so no element or
                // property metadata is built for the type on this path.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            // The out parameter must be assigned on every path; callers only read it after their
            // own branch replaces this null.
            jsonTypeInfo = null;
            return false;
        }

        private static JsonConverter? GetRuntimeConverterForType(Type type, JsonSerializerOptions options)
        {
            // Converters are checked in registration order, and the first one whose CanConvert
            // accepts the type is used. For example, if the converters at index 0 and index 1 both
            // accept int, only index 0 is ever used.
            for (int i = 0; i < options.Converters.Count; i++)
            {
                JsonConverter? converter = options.Converters[i];
                // Comparing with true turns a null entry in the converter list into a non-match
                // instead of a NullReferenceException.
                if (converter?.CanConvert(type) == true)
                {
                    // validateCanConvert is false here because CanConvert has just returned true
                    // for this exact type.
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a converter that can be used directly for type. A factory is asked to create the
        /// concrete converter, and any other converter is returned unchanged.
        /// </summary>
        private static JsonConverter ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            // CanConvert is checked again only when validation is requested; a mismatch throws
            // InvalidOperationException naming both the converter type and the target type.
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            if (converter is JsonConverterFactory factory)
            {
                // The factory receives the same options, so the converter it creates can depend on
                // them.
                converter = factory.CreateConverter(type, options);
                // A factory must return a concrete converter. Returning null, or another factory,
                // would leave nothing that can read or write the value, so both cases throw.
                if (converter is null || converter is JsonConverterFactory)
                {
                    throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            return converter;
        }

        /// <summary>
        /// Builds metadata for List&lt;SubcategorySummaryWithDates&gt;. Every Create_List method in
        /// this class has the same shape and differs only in its element type and its write
        /// handler.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<SubcategorySummaryWithDates>> Create_ListSubcategorySummaryWithDates(JsonSerializerOptions options)
        {
            // A registered converter wins outright, and none of the list metadata below is built
            // in that case.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<SubcategorySummaryWithDates>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<SubcategorySummaryWithDates>> jsonTypeInfo))
            {
                // ObjectCreator gives deserialization an empty list to fill. SerializeHandler
                // gives serialization a direct writer for the whole list.
                JsonCollectionInfoValues<global::System.Collections.Generic.List<SubcategorySummaryWithDates>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<SubcategorySummaryWithDates>(),
                    SerializeHandler = ListSubcategorySummaryWithDatesSerializeHandler
                };
                // CreateListInfo pairs the list type with its element type, so reading an array
                // knows which element metadata to use for each item.
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<SubcategorySummaryWithDates>, SubcategorySummaryWithDates>(options, collectionInfo);
                // Null means this type sets no number handling of its own and does not override
                // the option-wide setting.
                jsonTypeInfo.NumberHandling = null;
            }
            // This runs on both paths, including the registered-converter path, so the returned
            // metadata always names this context as the resolver that produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Writes a JSON null for a null list and a JSON array otherwise, in index order. Two items
        /// become [ {...}, {...} ], each object written by
        /// SubcategorySummaryWithDatesSerializeHandler, and an empty list becomes [].
        /// </summary>
        private void ListSubcategorySummaryWithDatesSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<SubcategorySummaryWithDates>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Elements are passed to the element handler without a null check, so that handler
                // decides how a null element is written.
                SubcategorySummaryWithDatesSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Returns the metadata for List&lt;Trade&gt;. It is fetched from Options on the first
        /// access and kept in _ListTrade, so later reads on the same context instance skip the
        /// lookup.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<Trade>> ListTrade
        {
            // Options.GetTypeInfo returns the non-generic JsonTypeInfo, so the result is cast to
            // the typed form before it is cached.
            get => _ListTrade ??= (JsonTypeInfo<global::System.Collections.Generic.List<Trade>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<Trade>));
        }

        /// <summary>
        /// Same steps as Create_ListSubcategorySummaryWithDates, with Trade elements written by
        /// ListTradeSerializeHandler.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<Trade>> Create_ListTrade(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<Trade>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<Trade>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<Trade>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Trade>(),
                    SerializeHandler = ListTradeSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<Trade>, Trade>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Writes null for a null list, otherwise an array holding one TradeSerializeHandler call
        /// per element in order; three trades give an array of three items.
        /// </summary>
        private void ListTradeSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<Trade>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                TradeSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Metadata for List&lt;TradeSummary&gt;, fetched once from Options and cached in
        /// _ListTradeSummary.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<TradeSummary>> ListTradeSummary
        {
            get => _ListTradeSummary ??= (JsonTypeInfo<global::System.Collections.Generic.List<TradeSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<TradeSummary>));
        }

        /// <summary>
        /// Same steps as the other list builders, for TradeSummary elements.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<TradeSummary>> Create_ListTradeSummary(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<TradeSummary>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<TradeSummary>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<TradeSummary>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<TradeSummary>(),
                    SerializeHandler = ListTradeSummarySerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<TradeSummary>, TradeSummary>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Writes null for a null list, otherwise one TradeSummarySerializeHandler call per element
        /// inside a single array.
        /// </summary>
        private void ListTradeSummarySerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<TradeSummary>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                TradeSummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Metadata for List&lt;Transaction&gt;, fetched once from Options and cached in
        /// _ListTransaction.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<Transaction>> ListTransaction
        {
            get => _ListTransaction ??= (JsonTypeInfo<global::System.Collections.Generic.List<Transaction>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<Transaction>));
        }

        /// <summary>
        /// Same steps as the other list builders, for Transaction elements.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<Transaction>> Create_ListTransaction(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<Transaction>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<Transaction>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<Transaction>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Transaction>(),
                    SerializeHandler = ListTransactionSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<Transaction>, Transaction>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Writes null for a null list, otherwise a JSON array with one TransactionSerializeHandler
        /// call per element in index order.
        /// </summary>
        private void ListTransactionSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<Transaction>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                TransactionSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Metadata for List&lt;Wallet&gt;, fetched once from Options and cached in _ListWallet.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<Wallet>> ListWallet
        {
            get => _ListWallet ??= (JsonTypeInfo<global::System.Collections.Generic.List<Wallet>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<Wallet>));
        }

        /// <summary>
        /// Same steps as the other list builders, for Wallet elements.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<Wallet>> Create_ListWallet(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<Wallet>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<Wallet>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<Wallet>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Wallet>(),
                    SerializeHandler = ListWalletSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<Wallet>, Wallet>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Writes null for a null list, otherwise a JSON array whose items come from
        /// WalletSerializeHandler in index order.
        /// </summary>
        private void ListWalletSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<Wallet>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                WalletSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Metadata for List&lt;WalletBalance&gt;, fetched once from Options and cached in
        /// _ListWalletBalance.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<WalletBalance>> ListWalletBalance
        {
            get => _ListWalletBalance ??= (JsonTypeInfo<global::System.Collections.Generic.List<WalletBalance>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<WalletBalance>));
        }

        /// <summary>
        /// Same steps as the other list builders, for WalletBalance elements.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<WalletBalance>> Create_ListWalletBalance(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<WalletBalance>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<WalletBalance>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<WalletBalance>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<WalletBalance>(),
                    SerializeHandler = ListWalletBalanceSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<WalletBalance>, WalletBalance>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Writes null for a null list, otherwise a JSON array whose items come from
        /// WalletBalanceSerializeHandler in index order.
        /// </summary>
        private void ListWalletBalanceSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<WalletBalance>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                WalletBalanceSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Metadata for List&lt;string&gt;, fetched once from Options and cached in _ListString.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<string>> ListString
        {
            get => _ListString ??= (JsonTypeInfo<global::System.Collections.Generic.List<string>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<string>));
        }

        /// <summary>
        /// Same steps as the other list builders, with string as the element type.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<string>> Create_ListString(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<string>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<string>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<string>> collectionInfo = new()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<string>(),
                    SerializeHandler = ListStringSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<string>, string>(options, collectionInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }


        /// <summary>
        /// Unlike the model lists, strings are written straight to the writer with no per-element
        /// handler.
        /// </summary>
        private void ListStringSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<string>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // WriteStringValue escapes the text as needed and writes a JSON null for a null
                // string, so a list holding "a" and null becomes ["a",null].
                writer.WriteStringValue(value[i]);
            }
            writer.WriteEndArray();
        }


        /// <summary>
        /// Metadata for DateTimeOffset, fetched once from Options and cached in _DateTimeOffset.
        /// </summary>
        public JsonTypeInfo<global::System.DateTimeOffset> DateTimeOffset
        {
            get => _DateTimeOffset ??= (JsonTypeInfo<global::System.DateTimeOffset>)Options.GetTypeInfo(typeof(global::System.DateTimeOffset));
        }

        private JsonTypeInfo<global::System.DateTimeOffset> Create_DateTimeOffset(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTimeOffset>(options, out JsonTypeInfo<global::System.DateTimeOffset> jsonTypeInfo))
            {
                // If no converter is registered, the library's built-in DateTimeOffset converter
                // reads and writes the value.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.DateTimeOffset>(options, JsonMetadataServices.DateTimeOffsetConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for nullable DateTimeOffset, cached separately from the non-nullable form.
        /// </summary>
        public JsonTypeInfo<global::System.DateTimeOffset?> NullableDateTimeOffset
        {
            get => _NullableDateTimeOffset ??= (JsonTypeInfo<global::System.DateTimeOffset?>)Options.GetTypeInfo(typeof(global::System.DateTimeOffset?));
        }

        private JsonTypeInfo<global::System.DateTimeOffset?> Create_NullableDateTimeOffset(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTimeOffset?>(options, out JsonTypeInfo<global::System.DateTimeOffset?> jsonTypeInfo))
            {
                // GetNullableConverter wraps a DateTimeOffset converter, so a JSON null maps to a
                // null value and a null value is written as JSON null.
                JsonConverter converter = JsonMetadataServices.GetNullableConverter<global::System.DateTimeOffset>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.DateTimeOffset?>(options, converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for int, fetched once from Options and cached in _Int32.
        /// </summary>
        public JsonTypeInfo<int> Int32
        {
            get => _Int32 ??= (JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int));
        }

        private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
            {
                // The library's built-in Int32 converter is used when none is registered.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for nullable int, cached separately from int.
        /// </summary>
        public JsonTypeInfo<int?> NullableInt32
        {
            get => _NullableInt32 ??= (JsonTypeInfo<int?>)Options.GetTypeInfo(typeof(int?));
        }

        private JsonTypeInfo<int?> Create_NullableInt32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int?>(options, out JsonTypeInfo<int?> jsonTypeInfo))
            {
                // Wraps an int converter, so JSON null and a null int? map to each other.
                JsonConverter converter = JsonMetadataServices.GetNullableConverter<int>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int?>(options, converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for long, fetched once from Options and cached in _Int64.
        /// </summary>
        public JsonTypeInfo<long> Int64
        {
            get => _Int64 ??= (JsonTypeInfo<long>)Options.GetTypeInfo(typeof(long));
        }

        private JsonTypeInfo<long> Create_Int64(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<long>(options, out JsonTypeInfo<long> jsonTypeInfo))
            {
                // The library's built-in Int64 converter is used when none is registered.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long>(options, JsonMetadataServices.Int64Converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for nullable long, cached separately from long.
        /// </summary>
        public JsonTypeInfo<long?> NullableInt64
        {
            get => _NullableInt64 ??= (JsonTypeInfo<long?>)Options.GetTypeInfo(typeof(long?));
        }

        private JsonTypeInfo<long?> Create_NullableInt64(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<long?>(options, out JsonTypeInfo<long?> jsonTypeInfo))
            {
                // Wraps a long converter, so JSON null and a null long? map to each other.
                JsonConverter converter = JsonMetadataServices.GetNullableConverter<long>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long?>(options, converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for object, fetched once from Options and cached in _Object.
        /// </summary>
        public JsonTypeInfo<object> Object
        {
            get => _Object ??= (JsonTypeInfo<object>)Options.GetTypeInfo(typeof(object));
        }

        private JsonTypeInfo<object> Create_Object(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<object>(options, out JsonTypeInfo<object> jsonTypeInfo))
            {
                // ObjectConverter is the library's converter for values typed as object.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<object>(options, JsonMetadataServices.ObjectConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Metadata for string, fetched once from Options and cached in _String.
        /// </summary>
        public JsonTypeInfo<string> String
        {
            get => _String ??= (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string));
        }

        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                // The library's built-in string converter is used when none is registered.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <inheritdoc/>
        public override JsonTypeInfo? GetTypeInfo(Type type)
        {
            // Lookup goes through Options rather than calling a Create_ method here.
            // TryGetTypeInfo leaves typeInfo null when the type cannot be resolved, so callers get
            // null instead of an exception.
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }
    }
}
