/*
 * Supplies compile-time System.Text.Json metadata for the request and response types of the market
 * content, order book, trading, account and data endpoints, so they can be read and written
 * without runtime reflection. The source generator fills in this partial class with type info
 * members, one per listed type, which callers pass to JsonSerializer. Only listed types, including
 * each listed List form, get metadata; any other type serialized through this context fails.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api
{
    // These options apply to every listed type: property names match regardless of case, null
    // properties are left out when writing, numeric properties also accept JSON strings such as
    // "0.5", and enums use their names rather than numbers.
    [JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        UseStringEnumConverter = true)]
    
    // Content & Events
    [JsonSerializable(typeof(List<GammaMarket>))]
    [JsonSerializable(typeof(List<GammaEvent>))]
    [JsonSerializable(typeof(GammaEvent))]
    [JsonSerializable(typeof(GammaSearchResult))]
    [JsonSerializable(typeof(List<GammaSportRow>))]
    [JsonSerializable(typeof(GammaTag))]
    [JsonSerializable(typeof(List<GammaTag>))]
    
    // CLOB Read
    [JsonSerializable(typeof(ClobMarket))]
    [JsonSerializable(typeof(ClobBook))]

    // CLOB Trade & Account
    [JsonSerializable(typeof(PolyApiKeyResponse))]
    [JsonSerializable(typeof(PolyBalanceResponse))]
    [JsonSerializable(typeof(PolyDeployedResponse))]
    
    [JsonSerializable(typeof(PolyPlaceOrderRequest))]
    [JsonSerializable(typeof(PolyPlaceOrderResponse))]
    
    [JsonSerializable(typeof(PolyCancelResponse))]
    [JsonSerializable(typeof(PolyCancelOrderBody))]
    
    // Orders
    [JsonSerializable(typeof(PolyOpenOrder))]
    [JsonSerializable(typeof(List<PolyOpenOrder>))]
    [JsonSerializable(typeof(PolyOrdersPage))]
    
    // Trades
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
    
    // Misc
    [JsonSerializable(typeof(List<string>))]

    public partial class PolymarketJsonContext : JsonSerializerContext
    {
    }
}
