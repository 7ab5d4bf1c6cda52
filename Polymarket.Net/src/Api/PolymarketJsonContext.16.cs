/*
 * Supplies System.Text.Json source-generated serialization metadata for the listed model, session
 * and data types, so they can be read and written without runtime reflection. The class is partial
 * and left empty because the source generator fills in its body. Any type passed to the serializer
 * through this context must appear in its own JsonSerializable attribute. A list such as
 * List<Models.GammaMarket> needs an entry separate from its element type.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api;

// On reading, property names match regardless of case, and numbers may arrive as JSON strings:
// "0.52" fills a numeric property as 0.52. On writing, null properties are left out. Enums are
// read and written as their names rather than as integers.
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString, UseStringEnumConverter = true)]
[JsonSerializable(typeof(List<Models.GammaMarket>))]
[JsonSerializable(typeof(List<Models.GammaEvent>))]
[JsonSerializable(typeof(Models.GammaEvent))]
[JsonSerializable(typeof(Models.GammaSearchResult))]
[JsonSerializable(typeof(List<Models.GammaSportRow>))]
[JsonSerializable(typeof(Models.GammaTag))]
[JsonSerializable(typeof(List<Models.GammaTag>))]
[JsonSerializable(typeof(Models.ClobMarket))]
[JsonSerializable(typeof(Models.ClobBook))]
[JsonSerializable(typeof(Models.PolyApiKeyResponse))]
[JsonSerializable(typeof(Models.PolyBalanceResponse))]
[JsonSerializable(typeof(Models.PolyDeployedResponse))]
[JsonSerializable(typeof(Sessions.PolySessionAuthorizationRequest))]
[JsonSerializable(typeof(Sessions.PolySessionRevocationRequest))]
[JsonSerializable(typeof(Sessions.PolySessionSubmitResponse))]
[JsonSerializable(typeof(Sessions.PolyRelayerTransaction))]
[JsonSerializable(typeof(List<Sessions.PolyRelayerTransaction>))]
[JsonSerializable(typeof(Sessions.PolyWalletNonceResponse))]
[JsonSerializable(typeof(Sessions.PolyWalletSubmitRequest))]
[JsonSerializable(typeof(Sessions.PolyWalletSubmitResponse))]
[JsonSerializable(typeof(Sessions.PolySessionSignersResponse))]
[JsonSerializable(typeof(Models.PolyPlaceOrderRequest))]
[JsonSerializable(typeof(Models.PolyPlaceOrderResponse))]
[JsonSerializable(typeof(Models.PolyCancelResponse))]
[JsonSerializable(typeof(Models.PolyCancelOrderBody))]
[JsonSerializable(typeof(Models.PolyOpenOrder))]
[JsonSerializable(typeof(List<Models.PolyOpenOrder>))]
[JsonSerializable(typeof(Models.PolyOrdersPage))]
[JsonSerializable(typeof(Models.PolyUserTrade))]
[JsonSerializable(typeof(List<Models.PolyUserTrade>))]
[JsonSerializable(typeof(Models.PolyTradesPage))]
[JsonSerializable(typeof(Models.PolyMakerOrder))]
[JsonSerializable(typeof(Data.PolyDataPositionsPage))]
[JsonSerializable(typeof(Models.PolyPublicProfile))]
[JsonSerializable(typeof(Data.PolyDataTradesPage))]
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
