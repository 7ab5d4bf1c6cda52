#pragma warning disable CS0618

namespace SyvoBex.Net.Api
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    public partial class BetDexJsonContext
    {

        /// <summary>
        /// The JsonTypeInfo for global::BetDex.Net.Api.OrderResponse.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderResponse> OrderResponse
        {
            get => _OrderResponse ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderResponse>)Options.GetTypeInfo(typeof(global::SyvoBex.Net.Api.OrderResponse));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderResponse> Create_OrderResponse(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SyvoBex.Net.Api.OrderResponse>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderResponse> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SyvoBex.Net.Api.OrderResponse> objectInfo = new()
                {
                    ObjectCreator = () => new global::SyvoBex.Net.Api.OrderResponse(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => OrderResponsePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = OrderResponseSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SyvoBex.Net.Api.OrderResponse>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] OrderResponsePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var props = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[8];
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SyvoBex.Net.Api.Meta?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Meta,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Meta = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Meta",
                JsonPropertyName = "_meta",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Meta", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::SyvoBex.Net.Api.Meta), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::SyvoBex.Net.Api.Meta?>(options, info0);
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Orders,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Orders = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Orders",
                JsonPropertyName = "orders",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Orders", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>>(options, info1);
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Markets,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Markets = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Markets",
                JsonPropertyName = "markets",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Markets", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>>(options, info2);
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Events,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Events = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Events",
                JsonPropertyName = "events",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Events", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>>(options, info3);
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.TradeSummary>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Trades,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Trades = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Trades",
                JsonPropertyName = "trades",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Trades", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.TradeSummary?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.TradeSummary>>(options, info4);
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).EventGroups,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).EventGroups = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "EventGroups",
                JsonPropertyName = "eventGroups",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("EventGroups", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>>(options, info5);
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Subcategories,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Subcategories = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Subcategories",
                JsonPropertyName = "subcategories",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Subcategories", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>>(options, info6);
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.OrderResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.OrderResponse)obj).Categories,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.OrderResponse)obj).Categories = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Categories",
                JsonPropertyName = "categories",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderResponse).GetProperty("Categories", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary?>), global::System.Array.Empty<global::System.Type>(), null)
            };

            props[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>>(options, info7);
            return props;
        }

        private void OrderResponseSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SyvoBex.Net.Api.OrderResponse? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            global::SyvoBex.Net.Api.Meta? __value_Meta = value.Meta;
            if (__value_Meta != null)
            {
                writer.WritePropertyName(PropName__meta);
                MetaSerializeHandler(writer, __value_Meta);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>? __value_Orders = value.Orders;
            if (__value_Orders != null)
            {
                writer.WritePropertyName(PropName_orders);
                ListOrderSerializeHandler(writer, __value_Orders);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>? __value_Markets = value.Markets;
            if (__value_Markets != null)
            {
                writer.WritePropertyName(PropName_markets);
                ListMarketSummarySerializeHandler(writer, __value_Markets);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventSummary>? __value_Events = value.Events;
            if (__value_Events != null)
            {
                writer.WritePropertyName(PropName_events);
                ListEventSummarySerializeHandler(writer, __value_Events);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.TradeSummary>? __value_Trades = value.Trades;
            if (__value_Trades != null)
            {
                writer.WritePropertyName(PropName_trades);
                ListTradeSummarySerializeHandler(writer, __value_Trades);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.EventGroupSummary>? __value_EventGroups = value.EventGroups;
            if (__value_EventGroups != null)
            {
                writer.WritePropertyName(PropName_eventGroups);
                ListEventGroupSummarySerializeHandler(writer, __value_EventGroups);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>? __value_Subcategories = value.Subcategories;
            if (__value_Subcategories != null)
            {
                writer.WritePropertyName(PropName_subcategories);
                ListSubcategorySummarySerializeHandler(writer, __value_Subcategories);
            }

            global::System.Collections.Generic.List<global::SyvoBex.Net.Api.CategorySummary>? __value_Categories = value.Categories;
            if (__value_Categories != null)
            {
                writer.WritePropertyName(PropName_categories);
                ListCategorySummarySerializeHandler(writer, __value_Categories);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// The JsonTypeInfo for global::BetDex.Net.Api.OrderSummary.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderSummary> OrderSummary
        {
            get => _OrderSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderSummary>)Options.GetTypeInfo(typeof(global::SyvoBex.Net.Api.OrderSummary));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderSummary> Create_OrderSummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SyvoBex.Net.Api.OrderSummary>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.OrderSummary> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SyvoBex.Net.Api.OrderSummary> objectInfo = new()
                {
                    ObjectCreator = () => new global::SyvoBex.Net.Api.OrderSummary(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => OrderSummaryPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.OrderSummary).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = OrderSummarySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SyvoBex.Net.Api.OrderSummary>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private void OrderSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SyvoBex.Net.Api.Order? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            string? __value_Id = value.Id;
            if (__value_Id != null)
            {
                writer.WriteString(PropName_id, __value_Id);
            }

            string? __value_AppId = value.AppId;
            if (__value_AppId != null)
            {
                writer.WriteString(PropName_appId, __value_AppId);
            }

            global::SyvoBex.Net.Api.DocumentReference? __value_Market = value.Market;
            if (__value_Market != null)
            {
                writer.WritePropertyName(PropName_market);
                DocumentReferenceSerializeHandler(writer, __value_Market);
            }

            string? __value_WalletId = value.WalletId;
            if (__value_WalletId != null)
            {
                writer.WriteString(PropName_walletId, __value_WalletId);
            }

            global::SyvoBex.Net.Api.Enums.Side? __value_Side = value.Side;
            if (__value_Side != null)
            {
                writer.WritePropertyName(PropName_side);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Side, NullableSide);
            }

            string? __value_RunnerId = value.RunnerId;
            if (__value_RunnerId != null)
            {
                writer.WriteString(PropName_outcomeId, __value_RunnerId);
            }

            string? __value_OutcomeTitle = value.OutcomeTitle;
            if (__value_OutcomeTitle != null)
            {
                writer.WriteString(PropName_outcomeTitle, __value_OutcomeTitle);
            }

            decimal? __value_Price = value.Price;
            if (__value_Price != null)
            {
                writer.WritePropertyName(PropName_price);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Price, NullableDecimal);
            }

            decimal? __value_Stake = value.Stake;
            if (__value_Stake != null)
            {
                writer.WritePropertyName(PropName_stake);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Stake, NullableDecimal);
            }

            decimal? __value_StakeUnmatched = value.StakeUnmatched;
            if (__value_StakeUnmatched != null)
            {
                writer.WritePropertyName(PropName_stakeUnmatched);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_StakeUnmatched, NullableDecimal);
            }

            decimal? __value_StakeVoided = value.StakeVoided;
            if (__value_StakeVoided != null)
            {
                writer.WritePropertyName(PropName_stakeVoided);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_StakeVoided, NullableDecimal);
            }

            bool? __value_KeepWhenInPlay = value.KeepWhenInPlay;
            if (__value_KeepWhenInPlay != null)
            {
                writer.WritePropertyName(PropName_keepWhenInPlay);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_KeepWhenInPlay, NullableBoolean);
            }

            System.DateTimeOffset? __value_CreatedAt = value.CreatedAt;
            if (__value_CreatedAt != null)
            {
                writer.WritePropertyName(PropName_createdAt);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_CreatedAt, NullableDateTimeOffset);
            }

            System.DateTimeOffset? __value_ModifiedAt = value.ModifiedAt;
            if (__value_ModifiedAt != null)
            {
                writer.WritePropertyName(PropName_modifiedAt);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_ModifiedAt, NullableDateTimeOffset);
            }

            string? __value_CommissionRateId = value.CommissionRateId;
            if (__value_CommissionRateId != null)
            {
                writer.WriteString(PropName_commissionRateId, __value_CommissionRateId);
            }

            string? __value_Reference = value.Reference;
            if (__value_Reference != null)
            {
                writer.WriteString(PropName_reference, __value_Reference);
            }

            global::SyvoBex.Net.Api.Enums.OrderStatus? __value_Status = value.Status;
            if (__value_Status != null)
            {
                writer.WritePropertyName(PropName_status);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Status, NullableOrderStatus);
            }

            global::SyvoBex.Net.Api.Enums.MatchBehavior? __value_MatchBehavior = value.MatchBehavior;
            if (__value_MatchBehavior != null)
            {
                writer.WritePropertyName(PropName_matchBehavior);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_MatchBehavior, NullableMatchBehavior);
            }

            string? __value_CancellationReason = value.CancellationReason;
            if (__value_CancellationReason != null)
            {
                writer.WriteString(PropName_cancellationReason, __value_CancellationReason);
            }

            writer.WriteEndObject();
        }

        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] OrderCtorParamInit()
        {
            return new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
            {
                new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues
                {
                    Name = "Id",
                    ParameterType = typeof(string),
                    Position = 0,
                    IsNullable = false,
                    IsMemberInitializer = true
                }
            };
        }
    }
}
