using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
[JsonSerializable(typeof(SessionResponse))]
[JsonSerializable(typeof(OrderResponse))]
[JsonSerializable(typeof(TradeResponse))]
[JsonSerializable(typeof(PagedMarketResponse))]
[JsonSerializable(typeof(MarketResponse))]
[JsonSerializable(typeof(MarketPriceLadderResponse))]
[JsonSerializable(typeof(MarketLiquiditiesResponse))]
[JsonSerializable(typeof(WalletResponse))]
[JsonSerializable(typeof(WalletMetricsResponse))]
[JsonSerializable(typeof(PagedTransactionResponse))]
[JsonSerializable(typeof(PagedMarketPositionResponse))]
[JsonSerializable(typeof(TransferResponse))]
[JsonSerializable(typeof(PagedTradeResponse))]
[JsonSerializable(typeof(CurrencyResponse))]
[JsonSerializable(typeof(PagedEventResponse))]
[JsonSerializable(typeof(CategoryResponse))]
[JsonSerializable(typeof(CreateSessionRequest))]
[JsonSerializable(typeof(CreateOrderRequest))]
[System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "10.0.15.3008")]
public partial class SyvoBexJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
{
    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<decimal>> Create_ListDecimal(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<decimal>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<decimal>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<decimal>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<decimal>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<decimal>(),
                SerializeHandler = ListDecimalSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<decimal>, decimal>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListDecimalSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<decimal> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            writer.WriteNumberValue(value[i]);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> ListCategory
    {
        get => _ListCategory ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> Create_ListCategory(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>(),
                SerializeHandler = ListCategorySerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>, global::SyvoBex.Net.Api.Category>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListCategorySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Category? element = value[i];
            CategorySerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> ListCategorySummary
    {
        get => _ListCategorySummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> Create_ListCategorySummary(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>(),
                SerializeHandler = ListCategorySummarySerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>, global::SyvoBex.Net.Api.CategorySummary>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListCategorySummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.CategorySummary? element = value[i];
            CategorySummarySerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> ListCategorySummaryWithDates
    {
        get => _ListCategorySummaryWithDates ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> Create_ListCategorySummaryWithDates(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>(),
                SerializeHandler = ListCategorySummaryWithDatesSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>, global::SyvoBex.Net.Api.CategorySummaryWithDates>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListCategorySummaryWithDatesSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.CategorySummaryWithDates? element = value[i];
            CategorySummaryWithDatesSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> ListCurrency
    {
        get => _ListCurrency ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> Create_ListCurrency(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>(),
                SerializeHandler = ListCurrencySerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>, global::SyvoBex.Net.Api.Currency>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListCurrencySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Currency? element = value[i];
            CurrencySerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> ListEvent
    {
        get => _ListEvent ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> Create_ListEvent(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>(),
                SerializeHandler = ListEventSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>, global::SyvoBex.Net.Api.Event>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListEventSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Event? element = value[i];
            EventSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> ListEventGroupSummary
    {
        get => _ListEventGroupSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> Create_ListEventGroupSummary(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>(),
                SerializeHandler = ListEventGroupSummarySerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>, global::SyvoBex.Net.Api.EventGroupSummary>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListEventGroupSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventGroupSummary? element = value[i];
            EventGroupSummarySerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> ListEventGroupSummaryWithDates
    {
        get => _ListEventGroupSummaryWithDates ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> Create_ListEventGroupSummaryWithDates(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>(),
                SerializeHandler = ListEventGroupSummaryWithDatesSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>, global::SyvoBex.Net.Api.EventGroupSummaryWithDates>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListEventGroupSummaryWithDatesSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventGroupSummaryWithDates? element = value[i];
            EventGroupSummaryWithDatesSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> ListEventParticipant
    {
        get => _ListEventParticipant ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> Create_ListEventParticipant(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>(),
                SerializeHandler = ListEventParticipantSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>, global::SyvoBex.Net.Api.EventParticipant>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListEventParticipantSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventParticipant? element = value[i];
            EventParticipantSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> ListEventSummary
    {
        get => _ListEventSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> Create_ListEventSummary(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>(),
                SerializeHandler = ListEventSummarySerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>, global::SyvoBex.Net.Api.EventSummary>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListEventSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventSummary? element = value[i];
            EventSummarySerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> ListExternalReference
    {
        get => _ListExternalReference ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> Create_ListExternalReference(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>(),
                SerializeHandler = ListExternalReferenceSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>, global::SyvoBex.Net.Api.ExternalReference>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListExternalReferenceSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.ExternalReference? element = value[i];
            ExternalReferenceSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> ListMarket
    {
        get => _ListMarket ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> Create_ListMarket(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>(),
                SerializeHandler = ListMarketSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>, global::SyvoBex.Net.Api.Market>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private void ListMarketSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market> value)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }
        writer.WriteStartArray();
        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Market? element = value[i];
            MarketSerializeHandler(writer, element);
        }
        writer.WriteEndArray();
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>> ListMarketLiquidities
    {
        get => _ListMarketLiquidities ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>> Create_ListMarketLiquidities(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>>
            {
                ObjectCreator = static () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>(),
                SerializeHandler = ListMarketLiquiditiesSerializeHandler,
            };
            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities>, global::SyvoBex.Net.Api.MarketLiquidities>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
