/*
 * Declares a System.Text.Json source-generated serializer context for the Gamma, CLOB and Poly
 * request and response models. The generator fills in the partial PolymarketJsonContext class at
 * compile time with type metadata for every registered type, so they can be serialized without
 * runtime reflection.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

// Root types need registering, and so do list forms read as top-level values. The shared options
// match property names case-insensitively and leave out null properties when writing. They also
// accept quoted numbers such as "0.55" for numeric fields and treat enums as their names.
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
[JsonSerializable(typeof(PolyPosition))]
[JsonSerializable(typeof(List<PolyPosition>))]
[JsonSerializable(typeof(PolyClosedPosition))]
[JsonSerializable(typeof(List<PolyClosedPosition>))]
[JsonSerializable(typeof(PolyPublicProfile))]
[JsonSerializable(typeof(PolyTrade))]
[JsonSerializable(typeof(List<PolyTrade>))]
[JsonSerializable(typeof(List<string>))]
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
