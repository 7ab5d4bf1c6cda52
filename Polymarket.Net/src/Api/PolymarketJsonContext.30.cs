using System.Text.Json.Serialization;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;

namespace Polymarket.Net.Api;

// Add every new model type here.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition      = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling              = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter      = true)]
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
public partial class PolymarketJsonContext : JsonSerializerContext;
