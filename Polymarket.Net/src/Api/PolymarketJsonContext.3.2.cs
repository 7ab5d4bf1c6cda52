/*
 * Declares a System.Text.Json source-generated serializer context for the Gamma and CLOB model
 * types listed below, including several list forms and List<string>. The generator emits
 * serialization metadata at build time for each listed type. A type or collection shape passed to
 * this context must appear in one of these attributes to get that metadata.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polymarket.Net.Models.Gamma;
using Polymarket.Net.Models.Clob;

namespace Polymarket.Net.Api;

// Reading matches property names regardless of case, and numeric properties also accept quoted
// numbers, so "0.55" and 0.55 both fill the same property. Writing omits null properties and emits
// enums as their names rather than integers.
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true,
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
