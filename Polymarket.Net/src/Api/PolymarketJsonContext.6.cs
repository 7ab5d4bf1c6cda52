/*
 * Declares a System.Text.Json source-generated serializer context for the request and response
 * payloads of the Gamma, CLOB, relayer, session and data APIs, plus a few list wrappers. The class
 * is partial and empty here, so the JSON source generator supplies its metadata members at build
 * time. Callers hand this context, or its generated type info, to JsonSerializer so that no
 * reflection is needed. A type that is not listed has no generated metadata in this context.
 */
namespace Polymarket.Net.Api;

using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Sessions;

// These options apply to every listed type. Property names match regardless of case. Null
// properties are omitted when writing. Enums are read and written as their names. A quoted number
// such as "price":"0.5" still reads into a numeric property.
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition =
    JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString, UseStringEnumConverter = true)]
// Gamma
[JsonSerializable(typeof(List<GammaMarket>))]
[JsonSerializable(typeof(List<GammaEvent>))]
[JsonSerializable(typeof(GammaEvent))]
[JsonSerializable(typeof(GammaSearchResult))]
[JsonSerializable(typeof(List<GammaSportRow>))]
[JsonSerializable(typeof(GammaTag))]
[JsonSerializable(typeof(List<GammaTag>))]
// CLOB REST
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
// Data-API
[JsonSerializable(typeof(PolyDataPositionsPage))]
[JsonSerializable(typeof(PolyPublicProfile))]
[JsonSerializable(typeof(PolyDataTradesPage))]
// Misc collections
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext;
