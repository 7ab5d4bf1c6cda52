using System.Text.Json.Serialization;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;

namespace Polymarket.Net.Api;

// Source-gen JSON for all serialisation paths. Register every model type reachable
// from the API so source generation covers them — unregistered types throw at runtime.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
[JsonSerializable(typeof(List<GammaMarket>))]
// Gamma events (sports events, search results).
[JsonSerializable(typeof(List<GammaEvent>))]
[JsonSerializable(typeof(GammaEvent))]
[JsonSerializable(typeof(GammaSearchResult))]
// Gamma sports / tags (Sports WebSocket metadata REST resources).
[JsonSerializable(typeof(List<GammaSportRow>))]
[JsonSerializable(typeof(GammaTag))]
[JsonSerializable(typeof(List<GammaTag>))]
// CLOB public market data.
[JsonSerializable(typeof(ClobMarket))]
[JsonSerializable(typeof(ClobBook))]
// CLOB user / account (L2 API key, balances).
[JsonSerializable(typeof(PolyApiKeyResponse))]
[JsonSerializable(typeof(PolyBalanceResponse))]
// Relayer: deployed-check and sigType=1 session authorisation (Safe meta-tx).
[JsonSerializable(typeof(PolyDeployedResponse))]
[JsonSerializable(typeof(PolySessionAuthorizationRequest))]
[JsonSerializable(typeof(PolySessionRevocationRequest))]
[JsonSerializable(typeof(PolySessionSubmitResponse))]
[JsonSerializable(typeof(PolyRelayerTransaction))]
[JsonSerializable(typeof(List<PolyRelayerTransaction>))]
// Relayer: sigType=2 (DEPOSIT_WALLET) WALLET batch.
[JsonSerializable(typeof(PolyWalletNonceResponse))]
[JsonSerializable(typeof(PolyWalletSubmitRequest))]
[JsonSerializable(typeof(PolyWalletSubmitResponse))]
[JsonSerializable(typeof(PolySessionSignersResponse))]
// Order placement / cancel / query.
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
// Data API — position and user reads.
[JsonSerializable(typeof(PolyDataPositionsPage))]
[JsonSerializable(typeof(PolyPublicProfile))]
[JsonSerializable(typeof(PolyDataTradesPage))]
// Trivial types used by Data API paths.
[JsonSerializable(typeof(List<string>))]
public partial class PolymarketJsonContext : JsonSerializerContext
{
}
