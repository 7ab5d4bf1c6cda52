/*
 * Declares a System.Text.Json source-generated serializer context for the API's request, response
 * and list types, so their serialization metadata is produced at compile time instead of through
 * reflection. The class is empty and partial because the source generator writes its members from
 * the attributes above it.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;

namespace Polymarket.Net.Api;

// These options apply to every listed type. Property names match regardless of case, null
// properties are left out when writing, and quoted numbers such as "0.55" read into numeric
// properties. Enums are read and written as their names. A type that appears only as a List
// element still needs its own entry if it is serialized at the top level, which is why several
// types are listed both ways.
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
public partial class PolymarketJsonContext : JsonSerializerContext;
