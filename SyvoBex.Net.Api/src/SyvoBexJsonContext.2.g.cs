using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

#nullable enable

public partial class SyvoBexJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
{
    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.Dictionary<string, object>> Create_DictionaryStringObject(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.Dictionary<string, object>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.Dictionary<string, object>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.Dictionary<string, object>> objectInfo = new()
            {
                ObjectCreator = static () => new global::System.Collections.Generic.Dictionary<string, object>(),
                SerializeHandler = null,
            };

            jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateDictionaryInfo<global::System.Collections.Generic.Dictionary<string, object>, string, object>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<decimal>> ListDecimal
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<decimal>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<decimal>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<decimal>> Create_ListDecimal(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<decimal>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<decimal>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<decimal>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            decimal listValue = value[i];
            writer.WriteNumberValue(listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> ListCategory
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> Create_ListCategory(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Category>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Category listValue = value[i];
            CategorySerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> ListCategorySummary
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> Create_ListCategorySummary(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.CategorySummary listValue = value[i];
            CategorySummarySerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> ListCategorySummaryWithDates
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> Create_ListCategorySummaryWithDates(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummaryWithDates>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.CategorySummaryWithDates listValue = value[i];
            CategorySummaryWithDatesSerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> ListCurrency
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> Create_ListCurrency(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Currency>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Currency listValue = value[i];
            CurrencySerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> ListEvent
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> Create_ListEvent(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Event>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Event listValue = value[i];
            EventSerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> ListEventGroupSummary
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> Create_ListEventGroupSummary(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventGroupSummary listValue = value[i];
            EventGroupSummarySerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> ListEventGroupSummaryWithDates
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> Create_ListEventGroupSummaryWithDates(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummaryWithDates>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventGroupSummaryWithDates listValue = value[i];
            EventGroupSummaryWithDatesSerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> ListEventParticipant
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> Create_ListEventParticipant(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventParticipant>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventParticipant listValue = value[i];
            EventParticipantSerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> ListEventSummary
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> Create_ListEventSummary(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.EventSummary listValue = value[i];
            EventSummarySerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> ListExternalReference
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> Create_ListExternalReference(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ExternalReference>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.ExternalReference listValue = value[i];
            ExternalReferenceSerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
    public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> ListMarket
    {
        get => field ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>));
    }

    private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> Create_ListMarket(global::System.Text.Json.JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> jsonTypeInfo))
        {
            global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Market>> objectInfo = new()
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
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        for (int i = 0; i < value.Count; i++)
        {
            global::SyvoBex.Net.Api.Market listValue = value[i];
            MarketSerializeHandler(writer, listValue);
        }

        writer.WriteEndArray();
    }
}
