/*
 * Supplies compile-time System.Text.Json metadata for the JSON payloads sent to and received from
 * the market, order-book, session, order, trade and data endpoints, so they can be serialized and
 * deserialized without runtime reflection. The source generator completes this partial class from
 * the attributes below. It emits type information for each listed root type and for the types
 * reached through their properties.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;

namespace Polymarket.Net.Api
{
    // These options apply to every generated type. Keys match properties regardless of case. Null
    // properties are left out when writing, so unset request fields are not sent. Numeric
    // properties also accept quoted values, so "0.52" reads into a decimal. Enums are read and
    // written as their names. A new root type passed to the serializer through this context must
    // be added to the list.
    [JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        UseStringEnumConverter = true)]
    // gamma
    [JsonSerializable(typeof(List<GammaMarket>))]
    [JsonSerializable(typeof(List<GammaEvent>))]
    [JsonSerializable(typeof(GammaEvent))]
    [JsonSerializable(typeof(GammaSearchResult))]
    [JsonSerializable(typeof(List<GammaSportRow>))]
    [JsonSerializable(typeof(GammaTag))]
    [JsonSerializable(typeof(List<GammaTag>))]
    // clob
    [JsonSerializable(typeof(ClobMarket))]
    [JsonSerializable(typeof(ClobBook))]
    // server api key probe
    [JsonSerializable(typeof(PolyApiKeyResponse))]
    [JsonSerializable(typeof(PolyBalanceResponse))]
    // proxy-wallet deployment probe
    [JsonSerializable(typeof(PolyDeployedResponse))]
    // L2 session management
    [JsonSerializable(typeof(PolySessionAuthorizationRequest))]
    [JsonSerializable(typeof(PolySessionRevocationRequest))]
    [JsonSerializable(typeof(PolySessionSubmitResponse))]
    [JsonSerializable(typeof(PolyRelayerTransaction))]
    [JsonSerializable(typeof(List<PolyRelayerTransaction>))]
    [JsonSerializable(typeof(PolyWalletNonceResponse))]
    [JsonSerializable(typeof(PolyWalletSubmitRequest))]
    [JsonSerializable(typeof(PolyWalletSubmitResponse))]
    [JsonSerializable(typeof(PolySessionSignersResponse))]
    // order placement
    [JsonSerializable(typeof(PolyPlaceOrderRequest))]
    [JsonSerializable(typeof(PolyPlaceOrderResponse))]
    // cancellation
    [JsonSerializable(typeof(PolyCancelResponse))]
    [JsonSerializable(typeof(PolyCancelOrderBody))]
    // open orders
    [JsonSerializable(typeof(PolyOpenOrder))]
    [JsonSerializable(typeof(List<PolyOpenOrder>))]
    [JsonSerializable(typeof(PolyOrdersPage))]
    // user trade history
    [JsonSerializable(typeof(PolyUserTrade))]
    [JsonSerializable(typeof(List<PolyUserTrade>))]
    [JsonSerializable(typeof(PolyTradesPage))]
    [JsonSerializable(typeof(PolyMakerOrder))]
    // data-api
    [JsonSerializable(typeof(PolyDataPositionsPage))]
    [JsonSerializable(typeof(PolyPublicProfile))]
    [JsonSerializable(typeof(PolyDataTradesPage))]
    // misc
    [JsonSerializable(typeof(List<string>))]
    public partial class PolymarketJsonContext : JsonSerializerContext { }
}
