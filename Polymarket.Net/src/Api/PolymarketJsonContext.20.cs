/*
 * Declares a System.Text.Json source-generated serializer context, so the client's models for
 * markets, events, tags, order books, API keys, balances, sessions, wallet and relayer calls,
 * orders, trades, positions and profiles can be read and written without runtime reflection. The
 * generator completes this partial class with metadata for each listed type and the types its
 * properties reach. Callers hand the context, or its per-type properties, to JsonSerializer.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using Polymarket.Net.Api.Data;

namespace Polymarket.Net.Api {
    // These options apply to every listed type. Property names match regardless of case, and null
    // properties are left out of written JSON. A number sent as a JSON string, such as "0.52",
    // still reads into a numeric property as 0.52. Enums are written and read by name, not by
    // number.
    [JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString, UseStringEnumConverter = true)]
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
    public partial class PolymarketJsonContext : JsonSerializerContext {
    }
}
