/*
 * Compile-time System.Text.Json metadata for the Gamma market, CLOB book, auth, session, relayer
 * wallet, order, trade and data-API payload types, so they can be serialized and deserialized
 * without runtime reflection. The class body stays empty because the source generator fills in
 * this partial class from the attributes. Each listed root type, and the types reachable through
 * its properties, gets generated type info. A root type missing from the list has no entry in this
 * context, so serializing it through the context fails.
 */
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

// When reading, property names match regardless of case, and numbers are accepted as quoted
// strings, so "0.52" fills a numeric property. When writing, properties that are null are left
// out, and enums are read and written as their names rather than as integers.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
// Gamma
[JsonSerializable(typeof(List<GammaMarket>))]
[JsonSerializable(typeof(List<GammaEvent>))]
[JsonSerializable(typeof(GammaEvent))]
[JsonSerializable(typeof(GammaSearchResult))]
[JsonSerializable(typeof(List<GammaSportRow>))]
[JsonSerializable(typeof(GammaTag))]
[JsonSerializable(typeof(List<GammaTag>))]

// CLOB
[JsonSerializable(typeof(ClobMarket))]
[JsonSerializable(typeof(ClobBook))]

// CLOB Auth
[JsonSerializable(typeof(Models.PolyApiKeyResponse))]
[JsonSerializable(typeof(Models.PolyBalanceResponse))]
[JsonSerializable(typeof(Models.PolyDeployedResponse))]
[JsonSerializable(typeof(PolySessionAuthorizationRequest))]
[JsonSerializable(typeof(PolySessionRevocationRequest))]
[JsonSerializable(typeof(PolySessionSubmitResponse))]
[JsonSerializable(typeof(PolyRelayerTransaction))]
[JsonSerializable(typeof(List<PolyRelayerTransaction>))]
[JsonSerializable(typeof(PolyWalletNonceResponse))]
[JsonSerializable(typeof(PolyWalletSubmitRequest))]
[JsonSerializable(typeof(PolyWalletSubmitResponse))]
[JsonSerializable(typeof(PolySessionSignersResponse))]

// Trader orders
[JsonSerializable(typeof(Models.PolyPlaceOrderRequest))]
[JsonSerializable(typeof(Models.PolyPlaceOrderResponse))]
[JsonSerializable(typeof(Models.PolyCancelResponse))]
[JsonSerializable(typeof(Models.PolyCancelOrderBody))]
[JsonSerializable(typeof(Models.PolyOpenOrder))]
[JsonSerializable(typeof(List<Models.PolyOpenOrder>))]
[JsonSerializable(typeof(Models.PolyOrdersPage))]
[JsonSerializable(typeof(Models.PolyUserTrade))]
[JsonSerializable(typeof(List<Models.PolyUserTrade>))]
[JsonSerializable(typeof(Models.PolyTradesPage))]
[JsonSerializable(typeof(Models.PolyMakerOrder))]
[JsonSerializable(typeof(Data.PolyDataPositionsPage))]
[JsonSerializable(typeof(Models.PolyPublicProfile))]
[JsonSerializable(typeof(Data.PolyDataTradesPage))]
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
