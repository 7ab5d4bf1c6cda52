/*
 * Supplies System.Text.Json metadata for the Betfair response lists, string lists, integers,
 * strings and DateTimeOffset values, plus helpers that let a converter registered on the options
 * override that metadata. Each public property fetches a JsonTypeInfo from Options on first use
 * and caches it. Each Create_ method builds that info, and each list SerializeHandler writes a
 * list as a JSON array by calling the element type's own handler. Every Create_ method first asks
 * TryGetTypeInfoForRuntimeCustomConverter whether Options.Converters holds a converter for the
 * type, and builds the default metadata only when none matches. Both paths then mark this context
 * as OriginatingResolver before returning.
 */
using Betfair.Net.Api;
using Betfair.Net.Requests;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Betfair.Net.Api
{
    public partial class BetfairJsonContext : JsonSerializerContext
    {
        /// <summary>
        /// Builds the metadata for a list of PlaceInstructionReport. A matching converter on the
        /// options wins; otherwise it produces a collection info with a list factory and a write
        /// handler.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>> Create_ListPlaceInstructionReport(global::System.Text.Json.JsonSerializerOptions options)
        {
            // When a registered converter can handle the whole list type, the list is treated as
            // one value through that converter. The collection metadata and
            // ListPlaceInstructionReportSerializeHandler below are then not used for this type.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>> jsonTypeInfo))
            {
                // ObjectCreator supplies the empty list that reading fills element by element.
                // SerializeHandler is the direct writing path for the list.
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>(),
                    SerializeHandler = ListPlaceInstructionReportSerializeHandler

                };

                // CreateListInfo pairs the list type with its element type, so reading adds each
                // parsed PlaceInstructionReport to the list from ObjectCreator.
                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>, global::Betfair.Net.Responses.PlaceInstructionReport>(options, objectInfo);
                // A null NumberHandling sets no override for this type, leaving number handling to
                // the options.
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both branches, including the converter branch, so the returned info is marked
            // as coming from this context whichever way it was built.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes the list straight to the writer. A null list becomes the JSON literal null;
        /// otherwise the output is a JSON array holding each element in index order.
        /// </summary>
        private void ListPlaceInstructionReportSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Betfair.Net.Responses.PlaceInstructionReport>? value)
        {
            // The null check comes before WriteStartArray, so a null list is written as null
            // rather than as an empty array. An empty but non-null list still gives [].
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            // Indexed access from 0 to Count - 1 keeps the JSON array in the same order as the
            // list.
            for (int i = 0; i < value.Count; i++)
            {
                // Each element is written by the PlaceInstructionReport handler, so that handler,
                // not this loop, decides how one report is written.
                PlaceInstructionReportSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Caches the List&lt;PriceSize&gt; metadata in its backing field. The first read asks
        /// Options.GetTypeInfo and casts the result; later reads return the cached instance without
        /// another lookup.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>> ListPriceSize
        {
            // The ?? assignment takes no lock, so two threads reading first at the same moment may
            // each call Options.GetTypeInfo; the field keeps whichever result is stored last.
            get => _ListPriceSize ?? (_ListPriceSize = (JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>)));
        }

        /// <summary>
        /// Follows the same pattern as the other list builders. A converter found on the options
        /// takes priority; otherwise it creates a List&lt;PriceSize&gt; collection info with
        /// ListPriceSizeSerializeHandler as its write path.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>> Create_ListPriceSize(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A converter registered for List<PriceSize> replaces the whole collection shape, not
            // just the elements.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>(),
                    SerializeHandler = ListPriceSizeSerializeHandler

                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>, global::Betfair.Net.Responses.PriceSize>(options, objectInfo);
                // Sets no per-type number handling override, so the options' setting applies to
                // the PriceSize list.
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// A null list gives JSON null; otherwise the output is an array with one entry per
        /// PriceSize, written by PriceSizeSerializeHandler in list order. A list of two prices
        /// gives [first, second].
        /// </summary>
        private void ListPriceSizeSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Betfair.Net.Responses.PriceSize>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                PriceSizeSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for the List&lt;Runner&gt; metadata, resolved once through
        /// Options.GetTypeInfo and then reused from its backing field.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>> ListRunner
        {
            get => _ListRunner ?? (_ListRunner = (JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>)));
        }

        /// <summary>
        /// Builds List&lt;Runner&gt; metadata; a matching runtime converter replaces the collection
        /// metadata entirely.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>> Create_ListRunner(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>(),
                    SerializeHandler = ListRunnerSerializeHandler

                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>, global::Betfair.Net.Responses.Runner>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes null for a null list; otherwise wraps each Runner, as written by
        /// RunnerSerializeHandler, in one JSON array.
        /// </summary>
        private void ListRunnerSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Betfair.Net.Responses.Runner>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                RunnerSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for List&lt;RunnerCatalog&gt; metadata, looked up through Options on
        /// first use.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>> ListRunnerCatalog
        {
            get => _ListRunnerCatalog ?? (_ListRunnerCatalog = (JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>)));
        }

        /// <summary>
        /// Builds List&lt;RunnerCatalog&gt; metadata, preferring a converter found on the options
        /// over the collection info.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>> Create_ListRunnerCatalog(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>(),
                    SerializeHandler = ListRunnerCatalogSerializeHandler

                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>, global::Betfair.Net.Responses.RunnerCatalog>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes a RunnerCatalog list as a JSON array, or null when the list itself is null.
        /// Elements go through RunnerCatalogSerializeHandler.
        /// </summary>
        private void ListRunnerCatalogSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerCatalog>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                RunnerCatalogSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for the List&lt;RunnerProfitAndLoss&gt; metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>> ListRunnerProfitAndLoss
        {
            get => _ListRunnerProfitAndLoss ?? (_ListRunnerProfitAndLoss = (JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>)));
        }

        /// <summary>
        /// Builds List&lt;RunnerProfitAndLoss&gt; metadata by the same converter-first rule as the
        /// other lists.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>> Create_ListRunnerProfitAndLoss(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>(),
                    SerializeHandler = ListRunnerProfitAndLossSerializeHandler

                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>, global::Betfair.Net.Responses.RunnerProfitAndLoss>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Array writer for RunnerProfitAndLoss lists: a null list is written as null and an empty
        /// one as [].
        /// </summary>
        private void ListRunnerProfitAndLossSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Betfair.Net.Responses.RunnerProfitAndLoss>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                RunnerProfitAndLossSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for the List&lt;SubscriptionHistoryItem&gt; metadata, filled on first
        /// read.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>> ListSubscriptionHistoryItem
        {
            get => _ListSubscriptionHistoryItem ?? (_ListSubscriptionHistoryItem = (JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>)));
        }

        /// <summary>
        /// Builds List&lt;SubscriptionHistoryItem&gt; metadata, letting a converter on the options
        /// take over when one can convert the list type.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>> Create_ListSubscriptionHistoryItem(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>(),
                    SerializeHandler = ListSubscriptionHistoryItemSerializeHandler

                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>, global::Betfair.Net.Responses.SubscriptionHistoryItem>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes each SubscriptionHistoryItem through its own handler inside one JSON array; a
        /// null list becomes null.
        /// </summary>
        private void ListSubscriptionHistoryItemSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Betfair.Net.Responses.SubscriptionHistoryItem>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                SubscriptionHistoryItemSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for List&lt;string&gt; metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<global::System.Collections.Generic.List<string>> ListString
        {
            get => _ListString ?? (_ListString = (JsonTypeInfo<global::System.Collections.Generic.List<string>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<string>)));
        }

        /// <summary>
        /// Builds List&lt;string&gt; metadata. Its element type is a plain string, so its write
        /// handler calls no element handler.
        /// </summary>
        private JsonTypeInfo<global::System.Collections.Generic.List<string>> Create_ListString(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<string>>(options, out JsonTypeInfo<global::System.Collections.Generic.List<string>> jsonTypeInfo))
            {
                JsonCollectionInfoValues<global::System.Collections.Generic.List<string>> objectInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.List<string>>
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<string>(),
                    SerializeHandler = ListStringSerializeHandler

                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<string>, string>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes a string list as a JSON array of string values, or null for a null list.
        /// </summary>
        private void ListStringSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<string>? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                // Strings are written directly with WriteStringValue, which escapes them through
                // the writer's encoder, instead of going through another SerializeHandler.
                writer.WriteStringValue(value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for DateTimeOffset metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<global::System.DateTimeOffset> DateTimeOffset
        {
            get => _DateTimeOffset ?? (_DateTimeOffset = (JsonTypeInfo<global::System.DateTimeOffset>)Options.GetTypeInfo(typeof(global::System.DateTimeOffset)));
        }

        /// <summary>
        /// A scalar has no collection shape, so without a runtime converter the info just wraps the
        /// library's built-in DateTimeOffset converter.
        /// </summary>
        private JsonTypeInfo<global::System.DateTimeOffset> Create_DateTimeOffset(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTimeOffset>(options, out JsonTypeInfo<global::System.DateTimeOffset> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.DateTimeOffset>(options, JsonMetadataServices.DateTimeOffsetConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for nullable DateTimeOffset metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<global::System.DateTimeOffset?> NullableDateTimeOffset
        {
            get => _NullableDateTimeOffset ?? (_NullableDateTimeOffset = (JsonTypeInfo<global::System.DateTimeOffset?>)Options.GetTypeInfo(typeof(global::System.DateTimeOffset?)));
        }

        private JsonTypeInfo<global::System.DateTimeOffset?> Create_NullableDateTimeOffset(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTimeOffset?>(options, out JsonTypeInfo<global::System.DateTimeOffset?> jsonTypeInfo))
            {
                // The nullable converter is built from the converter the options give for
                // DateTimeOffset. A JSON null reads as a null value; any other value is handled as
                // a plain DateTimeOffset.
                JsonConverter<global::System.DateTimeOffset?> converter = JsonMetadataServices.GetNullableConverter<global::System.DateTimeOffset>(options);
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.DateTimeOffset?>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for int metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<int> Int32
        {
            get => _Int32 ?? (_Int32 = (JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int)));
        }

        /// <summary>
        /// Uses the built-in Int32 converter unless the options carry a converter that accepts int.
        /// </summary>
        private JsonTypeInfo<int> Create_Int32(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for long metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<long> Int64
        {
            get => _Int64 ?? (_Int64 = (JsonTypeInfo<long>)Options.GetTypeInfo(typeof(long)));
        }

        /// <summary>
        /// Uses the built-in Int64 converter unless a converter for long is registered on the
        /// options.
        /// </summary>
        private JsonTypeInfo<long> Create_Int64(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<long>(options, out JsonTypeInfo<long> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long>(options, JsonMetadataServices.Int64Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for string metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<string> String
        {
            get => _String ?? (_String = (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string)));
        }

        /// <summary>
        /// Uses the built-in string converter unless a converter on the options accepts string.
        /// </summary>
        private JsonTypeInfo<string> Create_String(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Gets the default <see cref="JsonSerializerOptions"/> used by this context.
        /// </summary>
        protected override JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="BetfairJsonContext"/> class.
        /// </summary>
        public BetfairJsonContext()
            : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BetfairJsonContext"/> class
        /// with the specified <paramref name="options"/>.
        /// </summary>
        public BetfairJsonContext(JsonSerializerOptions options) : base(options)
        {
        }

        /// <summary>
        /// Reports whether the options carry a converter for TJsonMetadataType. When one is found,
        /// the returned info wraps it as a single value, and the caller skips its own collection or
        /// scalar metadata.
        /// </summary>
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            // The search walks Options.Converters in order, so registration order decides which
            // converter is used.
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            // On false the out value is null and must not be read; every Create_ caller assigns it
            // before use.
            jsonTypeInfo = null!;
            return false;
        }

        /// <summary>
        /// Returns the first converter in options.Converters whose CanConvert accepts the type,
        /// expanded to a concrete converter, or null if none matches. With converters [A, B] where
        /// both accept List&lt;string&gt;, A is returned and B is never asked.
        /// </summary>
        private static JsonConverter? GetRuntimeConverterForType(Type type, JsonSerializerOptions options)
        {
            for (int i = 0; i < options.Converters.Count; i++)
            {
                JsonConverter? converter = options.Converters[i];
                // Comparing with true also skips null entries in the converter list without
                // throwing.
                if (converter?.CanConvert(type) == true)
                {
                    // CanConvert has just returned true, so ExpandConverter is told not to check
                    // it again.
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            return null;
        }

        /// <summary>
        /// Turns a converter into one usable for the given type: a plain converter is returned as
        /// is, and a factory is asked to create the converter for that type.
        /// </summary>
        private static JsonConverter ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            // With validation on, a converter that rejects the type ends in
            // InvalidOperationException naming both the converter and the type.
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            if (converter is JsonConverterFactory factory)
            {
                // The factory receives the same options so it can build the per-type converter
                // from them. The ! only silences the nullability warning; the check below still
                // runs.
                converter = factory.CreateConverter(type, options)!;
                // A factory must yield a concrete converter, so a null result or another factory
                // throws InvalidOperationException naming the factory.
                if (converter is null || converter is JsonConverterFactory)
                {
                    throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            return converter;
        }

        /// <inheritdoc/>
        public override JsonTypeInfo? GetTypeInfo(Type type)
        {
            // Uses TryGetTypeInfo rather than GetTypeInfo, so a type the options can't resolve
            // yields null instead of an exception.
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }
    }
}
