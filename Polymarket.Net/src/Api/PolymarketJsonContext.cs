#pragma warning disable CS0169

using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Sessions;
using Polymarket.Net.Api.Enums;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Polymarket.Net.Api;

[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString, UseStringEnumConverter = true)]
[GeneratedCode("System.Text.Json.SourceGeneration", "10.0.15.3008")]
[JsonSerializable(typeof(List<GammaMarket>))]
[JsonSerializable(typeof(List<GammaEvent>))]
[JsonSerializable(typeof(GammaEvent))]
[JsonSerializable(typeof(GammaSearchResult))]
[JsonSerializable(typeof(List<GammaSportRow>))]
[JsonSerializable(typeof(GammaTag))]
[JsonSerializable(typeof(List<GammaTag>))]
[JsonSerializable(typeof(ClobMarket))]
[JsonSerializable(typeof(ClobBook))]
[JsonSerializable(typeof(PolyApiKeyResponse))]
[JsonSerializable(typeof(PolyBalanceResponse))]
[JsonSerializable(typeof(PolyDeployedResponse))]
[JsonSerializable(typeof(PolySessionAuthorizationRequest))]
[JsonSerializable(typeof(PolySessionRevocationRequest))]
[JsonSerializable(typeof(PolySessionSubmitResponse))]
[JsonSerializable(typeof(PolyRelayerTransaction))]
[JsonSerializable(typeof(List<PolyRelayerTransaction>))]
[JsonSerializable(typeof(PolyWalletNonceResponse))]
[JsonSerializable(typeof(PolyWalletSubmitRequest))]
[JsonSerializable(typeof(PolyWalletSubmitResponse))]
[JsonSerializable(typeof(PolySessionSignersResponse))]
[JsonSerializable(typeof(PolyPlaceOrderRequest))]
[JsonSerializable(typeof(PolyPlaceOrderResponse))]
[JsonSerializable(typeof(PolyCancelResponse))]
[JsonSerializable(typeof(PolyCancelOrderBody))]
[JsonSerializable(typeof(PolyOpenOrder))]
[JsonSerializable(typeof(List<PolyOpenOrder>))]
[JsonSerializable(typeof(PolyOrdersPage))]
[JsonSerializable(typeof(PolyUserTrade))]
[JsonSerializable(typeof(List<PolyUserTrade>))]
[JsonSerializable(typeof(PolyTradesPage))]
[JsonSerializable(typeof(PolyMakerOrder))]
[JsonSerializable(typeof(PolyDataPositionsPage))]
[JsonSerializable(typeof(PolyPublicProfile))]
[JsonSerializable(typeof(PolyDataTradesPage))]
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    private const BindingFlags InstanceMemberBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private JsonTypeInfo<bool>? _Boolean;
    public JsonTypeInfo<bool> Boolean => _Boolean ??= (JsonTypeInfo<bool>)Options.GetTypeInfo(typeof(bool));

    private JsonTypeInfo<bool> Create_Boolean(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<bool>(options, out JsonTypeInfo<bool> jsonTypeInfo))
        {
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<bool>(options, JsonMetadataServices.BooleanConverter);
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private JsonTypeInfo<bool?>? _NullableBoolean;
    public JsonTypeInfo<bool?> NullableBoolean => _NullableBoolean ??= (JsonTypeInfo<bool?>)Options.GetTypeInfo(typeof(bool?));

    private JsonTypeInfo<bool?> Create_NullableBoolean(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<bool?>(options, out JsonTypeInfo<bool?> jsonTypeInfo))
        {
            JsonConverter converter = JsonMetadataServices.GetNullableConverter<bool>(options);
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<bool?>(options, converter);
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private JsonTypeInfo<decimal>? _Decimal;
    public JsonTypeInfo<decimal> Decimal => _Decimal ??= (JsonTypeInfo<decimal>)Options.GetTypeInfo(typeof(decimal));

    private JsonTypeInfo<decimal> Create_Decimal(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<decimal>(options, out JsonTypeInfo<decimal> jsonTypeInfo))
        {
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<decimal>(options, JsonMetadataServices.DecimalConverter);
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private JsonTypeInfo<decimal?>? _NullableDecimal;
    public JsonTypeInfo<decimal?> NullableDecimal => _NullableDecimal ??= (JsonTypeInfo<decimal?>)Options.GetTypeInfo(typeof(decimal?));

    private JsonTypeInfo<decimal?> Create_NullableDecimal(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<decimal?>(options, out JsonTypeInfo<decimal?> jsonTypeInfo))
        {
            JsonConverter converter = JsonMetadataServices.GetNullableConverter<decimal>(options);
            jsonTypeInfo = JsonMetadataServices.CreateValueInfo<decimal?>(options, converter);
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private JsonTypeInfo<PolyDataPagination>? _PolyDataPagination;
    public JsonTypeInfo<PolyDataPagination> PolyDataPagination => _PolyDataPagination ??= (JsonTypeInfo<PolyDataPagination>)Options.GetTypeInfo(typeof(PolyDataPagination));

    private JsonTypeInfo<PolyDataPagination> Create_PolyDataPagination(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<PolyDataPagination>(options, out JsonTypeInfo<PolyDataPagination> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<PolyDataPagination>
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = args => new PolyDataPagination
                {
                    Limit = (int)args[0],
                    Offset = (int)args[1],
                    HasMore = (bool)args[2],
                    NextCursor = (string)args[3]
                },
                PropertyMetadataInitializer = _ => PolyDataPaginationPropInit(options),
                ConstructorParameterMetadataInitializer = PolyDataPaginationCtorParamInit,
                ConstructorAttributeProviderFactory = () => typeof(PolyDataPagination).GetConstructor(InstanceMemberBindingFlags, binder: null, Array.Empty<Type>(), modifiers: null),
                SerializeHandler = PolyDataPaginationSerializeHandler
            };
            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<PolyDataPagination>(options, objectInfo);
            jsonTypeInfo.NumberHandling = null;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private JsonTypeInfo<PolyDataPosition>? _PolyDataPosition;
    private JsonTypeInfo<PolyDataPositionsPage>? _PolyDataPositionsPage;
    private JsonTypeInfo<PolyDataTrade>? _PolyDataTrade;
    private JsonTypeInfo<PolyDataTradesPage>? _PolyDataTradesPage;
    private JsonTypeInfo<PolyOpenOrderStatus>? _PolyOpenOrderStatus;
    private JsonTypeInfo<PolyOrderType>? _PolyOrderType;
    private JsonTypeInfo<PolyOrderType?>? _NullablePolyOrderType;
    private JsonTypeInfo<PolyPlaceOrderStatus>? _PolyPlaceOrderStatus;
    private JsonTypeInfo<PolyRelayerState>? _PolyRelayerState;
    private JsonTypeInfo<PolyRelayerState?>? _NullablePolyRelayerState;
    private JsonTypeInfo<PolySide>? _PolySide;
    private JsonTypeInfo<PolySide?>? _NullablePolySide;
    private JsonTypeInfo<PolyTraderSide>? _PolyTraderSide;
    private JsonTypeInfo<PolyTradeStatus>? _PolyTradeStatus;
    private JsonTypeInfo<ClobBook>? _ClobBook;
    private JsonTypeInfo<ClobLevel>? _ClobLevel;
    private JsonTypeInfo<ClobMarket>? _ClobMarket;
    private JsonTypeInfo<ClobToken>? _ClobToken;
    private JsonTypeInfo<GammaEvent>? _GammaEvent;
    private JsonTypeInfo<GammaEventMetadata>? _GammaEventMetadata;
    private JsonTypeInfo<GammaMarket>? _GammaMarket;
    private JsonTypeInfo<GammaSearchResult>? _GammaSearchResult;
    private JsonTypeInfo<GammaSportRow>? _GammaSportRow;
    private JsonTypeInfo<GammaTag>? _GammaTag;
    private JsonTypeInfo<GammaTeam>? _GammaTeam;
    private JsonTypeInfo<PolyApiKeyResponse>? _PolyApiKeyResponse;
    private JsonTypeInfo<PolyBalanceResponse>? _PolyBalanceResponse;
    private JsonTypeInfo<PolyCancelOrderBody>? _PolyCancelOrderBody;
    private JsonTypeInfo<PolyCancelResponse>? _PolyCancelResponse;
    private JsonTypeInfo<PolyDeployedResponse>? _PolyDeployedResponse;
    private JsonTypeInfo<PolyFeeSchedule>? _PolyFeeSchedule;
    private JsonTypeInfo<PolyMakerOrder>? _PolyMakerOrder;
    private JsonTypeInfo<PolyOpenOrder>? _PolyOpenOrder;
    private JsonTypeInfo<PolyOrderPayload>? _PolyOrderPayload;
    private JsonTypeInfo<PolyOrdersPage>? _PolyOrdersPage;
    private JsonTypeInfo<PolyPlaceOrderRequest>? _PolyPlaceOrderRequest;
    private JsonTypeInfo<PolyPlaceOrderResponse>? _PolyPlaceOrderResponse;
    private JsonTypeInfo<PolyPublicProfile>? _PolyPublicProfile;
    private JsonTypeInfo<PolyTradesPage>? _PolyTradesPage;
    private JsonTypeInfo<PolyUserTrade>? _PolyUserTrade;
    private JsonTypeInfo<PolyRelayerTransaction>? _PolyRelayerTransaction;
    private JsonTypeInfo<PolySessionAuthorizationRequest>? _PolySessionAuthorizationRequest;
    private JsonTypeInfo<PolySessionRevocationRequest>? _PolySessionRevocationRequest;
    private JsonTypeInfo<PolySessionSigner>? _PolySessionSigner;
    private JsonTypeInfo<PolySessionSignersResponse>? _PolySessionSignersResponse;
    private JsonTypeInfo<PolySessionSubmitResponse>? _PolySessionSubmitResponse;
    private JsonTypeInfo<PolyWalletCall>? _PolyWalletCall;
    private JsonTypeInfo<PolyWalletNonceResponse>? _PolyWalletNonceResponse;
    private JsonTypeInfo<PolyWalletParams>? _PolyWalletParams;
    private JsonTypeInfo<PolyWalletSubmitRequest>? _PolyWalletSubmitRequest;
    private JsonTypeInfo<PolyWalletSubmitResponse>? _PolyWalletSubmitResponse;
    private JsonTypeInfo<Dictionary<string, string>>? _DictionaryStringString;
    private JsonTypeInfo<List<PolyDataPosition>>? _ListPolyDataPosition;
    private JsonTypeInfo<List<PolyDataTrade>>? _ListPolyDataTrade;
    private JsonTypeInfo<List<ClobLevel>>? _ListClobLevel;
    private JsonTypeInfo<List<ClobToken>>? _ListClobToken;
    private JsonTypeInfo<List<GammaEvent>>? _ListGammaEvent;
    private JsonTypeInfo<List<GammaMarket>>? _ListGammaMarket;
    private JsonTypeInfo<List<GammaSportRow>>? _ListGammaSportRow;
    private JsonTypeInfo<List<GammaTag>>? _ListGammaTag;
    private JsonTypeInfo<List<GammaTeam>>? _ListGammaTeam;
    private JsonTypeInfo<List<PolyMakerOrder>>? _ListPolyMakerOrder;
    private JsonTypeInfo<List<PolyOpenOrder>>? _ListPolyOpenOrder;
    private JsonTypeInfo<List<PolyUserTrade>>? _ListPolyUserTrade;
    private JsonTypeInfo<List<PolyRelayerTransaction>>? _ListPolyRelayerTransaction;
    private JsonTypeInfo<List<PolySessionSigner>>? _ListPolySessionSigner;
    private JsonTypeInfo<List<PolyWalletCall>>? _ListPolyWalletCall;
    private JsonTypeInfo<List<string>>? _ListString;
    private JsonTypeInfo<DateTimeOffset>? _DateTimeOffset;
    private JsonTypeInfo<DateTimeOffset?>? _NullableDateTimeOffset;
    private JsonTypeInfo<int>? _Int32;
    private JsonTypeInfo<int?>? _NullableInt32;
    private JsonTypeInfo<long>? _Int64;
    private JsonTypeInfo<long?>? _NullableInt64;
    private JsonTypeInfo<string>? _String;
}
