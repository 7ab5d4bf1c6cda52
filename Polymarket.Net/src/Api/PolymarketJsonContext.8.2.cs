namespace Polymarket.Net.Api;

using System.Collections.Generic;
using System.Text.Json.Serialization;


/// <summary>
/// Source-generated JSON metadata for AOT: the serialisable types are turned into a build-time generated type table
/// instead of <c>System.Text.Json</c> reflection.
/// </summary>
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
// L2 / private CLOB response shapes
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
// Data API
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
