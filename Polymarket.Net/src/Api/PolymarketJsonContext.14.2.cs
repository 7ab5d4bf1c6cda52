using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Responses.ClobV2;
using Polymarket.Net.Api.Responses.Gamma;
using Polymarket.Net.Api.Responses.Trading;

namespace Polymarket.Net.Api;

/// <summary>
/// Source-generated <see cref="JsonSerializerContext"/> covering Polymarket's
/// REST DTOs: Gamma, CLOB public, trading-plane and data-plane bodies.
/// </summary>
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
// Trading plane handshake + orders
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
// User-trade history
[JsonSerializable(typeof(PolyUserTrade))]
[JsonSerializable(typeof(List<PolyUserTrade>))]
[JsonSerializable(typeof(PolyTradesPage))]
[JsonSerializable(typeof(PolyMakerOrder))]
// Open positions
[JsonSerializable(typeof(PolyPosition))]
[JsonSerializable(typeof(List<PolyPosition>))]
// Closed positions
[JsonSerializable(typeof(PolyClosedPosition))]
[JsonSerializable(typeof(List<PolyClosedPosition>))]
// Public profile
[JsonSerializable(typeof(PolyPublicProfile))]
// Data-plane trades
[JsonSerializable(typeof(PolyTrade))]
[JsonSerializable(typeof(List<PolyTrade>))]
// Misc shared containers
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
