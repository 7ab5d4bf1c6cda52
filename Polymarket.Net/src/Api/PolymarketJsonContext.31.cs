/*
 * Builds System.Text.Json source-generated serializer metadata at compile time for the listed
 * market, order, trade, session and wallet request and response types, so they can be serialized
 * without runtime reflection. The generator fills in this empty partial class. A type used as the
 * top-level value of a request or response must have its own JsonSerializable entry here; types
 * reached through the listed types' properties get metadata as well.
 */
#pragma warning disable CS1591 // Missing XML comment

using System.Collections.Generic;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;

namespace Polymarket.Net.Api
{
    // These options apply to every listed type. Property names match case-insensitively, so
    // "Price" binds to "price". A numeric property also accepts a quoted number, so "0.52" reads
    // as 0.52. Null properties are left out when writing, and enums are read and written by name
    // rather than by number.
    [JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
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
    public partial class PolymarketJsonContext : JsonSerializerContext
    {
    }
}
