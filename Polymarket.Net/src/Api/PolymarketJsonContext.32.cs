/*
 * Declares a compile-time System.Text.Json serialization context for the Gamma, Clob and Poly
 * request and response types, plus string lists. The attributes make the source generator emit
 * serialization metadata for each registered root type, so callers can pass this context's type
 * info to JsonSerializer instead of relying on runtime reflection.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

// These options apply to every registered type. Property names match regardless of case, null
// properties are left out when writing, and enums are read and written as names. Quoted numbers
// are also accepted, so "42" reads into an int property as 42.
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
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
