/*
 * Declares compile-time System.Text.Json metadata for the Gamma, CLOB, session, relayer and Data
 * API request and response types, so they can be serialized and deserialized without runtime
 * reflection. Only the types listed in the attributes get generated metadata. A list type such as
 * List<GammaMarket> needs its own entry, separate from the element type. The options below apply
 * to every listed type.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;

namespace Polymarket.Net.Api;

// Keys match properties regardless of casing. Null properties are left out of serialized request
// bodies. Quoted numbers are accepted on read, so "0.52" fills a decimal property. Enums are read
// and written as their member names rather than as integers.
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
// CLOB public
[JsonSerializable(typeof(ClobMarket))]
[JsonSerializable(typeof(ClobBook))]
// CLOB authenticated
[JsonSerializable(typeof(PolyApiKeyResponse))]
[JsonSerializable(typeof(PolyBalanceResponse))]
[JsonSerializable(typeof(PolyDeployedResponse))]
// Sessions
[JsonSerializable(typeof(PolySessionAuthorizationRequest))]
[JsonSerializable(typeof(PolySessionRevocationRequest))]
[JsonSerializable(typeof(PolySessionSubmitResponse))]
[JsonSerializable(typeof(PolyRelayerTransaction))]
[JsonSerializable(typeof(List<PolyRelayerTransaction>))]
[JsonSerializable(typeof(PolyWalletNonceResponse))]
[JsonSerializable(typeof(PolyWalletSubmitRequest))]
[JsonSerializable(typeof(PolyWalletSubmitResponse))]
[JsonSerializable(typeof(PolySessionSignersResponse))]
// CLOB auth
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
// Data API
[JsonSerializable(typeof(PolyDataPositionsPage))]
[JsonSerializable(typeof(PolyPublicProfile))]
[JsonSerializable(typeof(PolyDataTradesPage))]
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext;
