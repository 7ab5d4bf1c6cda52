/*
 * Holds compile-time System.Text.Json metadata for the market, order book, trading, session-relay
 * and data models exchanged with the API. Serialize and deserialize calls hand this context, or
 * one of its generated type infos, to the serializer so that no runtime reflection is needed. Only
 * the types listed below, plus the types reachable through their properties, get metadata, so a
 * new payload type must be added here before it can go through this context.
 */
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

// These options apply to every listed type: property names match regardless of case, null
// properties are left out when writing, a number sent as a JSON string such as "0.55" still binds
// to a numeric property, and enums are read and written by name rather than as integers.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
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
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolySessionAuthorizationRequest))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolySessionRevocationRequest))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolySessionSubmitResponse))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolyRelayerTransaction))]
[JsonSerializable(typeof(List<Polymarket.Net.Api.Sessions.PolyRelayerTransaction>))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolyWalletNonceResponse))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolyWalletSubmitRequest))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolyWalletSubmitResponse))]
[JsonSerializable(typeof(Polymarket.Net.Api.Sessions.PolySessionSignersResponse))]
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
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
