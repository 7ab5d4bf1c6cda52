using SyvoBex.Net.Api.V1.Orders;
using SyvoBex.Net.Api.V1.Sessions;
using SyvoBex.Net.Api.V1.Tokens;
using SyvoBex.Net.Api.V1.Trades;
using SyvoBex.Net.Api.V1.Wallets;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace SyvoBex.Net.Api;

/// <summary>
/// Source-generated <see cref="JsonSerializerContext"/> for the SyvoBex.Net SDK's
/// wire types. Emitting metadata at build-time avoids runtime reflection and
/// keeps System.Text.Json trim/AOT-safe.
/// </summary>
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
[JsonSerializable(typeof(SessionResponse))]
[JsonSerializable(typeof(OrderResponse))]
[JsonSerializable(typeof(TradeResponse))]
[JsonSerializable(typeof(PagedMarketResponse))]
[JsonSerializable(typeof(MarketResponse))]
[JsonSerializable(typeof(MarketPriceLadderResponse))]
[JsonSerializable(typeof(MarketLiquiditiesResponse))]
[JsonSerializable(typeof(WalletResponse))]
[JsonSerializable(typeof(WalletMetricsResponse))]
[JsonSerializable(typeof(PagedTransactionResponse))]
[JsonSerializable(typeof(PagedMarketPositionResponse))]
[JsonSerializable(typeof(TransferResponse))]
[JsonSerializable(typeof(PagedTradeResponse))]
[JsonSerializable(typeof(CurrencyResponse))]
[JsonSerializable(typeof(PagedEventResponse))]
[JsonSerializable(typeof(CategoryResponse))]
[JsonSerializable(typeof(CreateSessionRequest))]
[JsonSerializable(typeof(RefreshSessionRequest))]
[JsonSerializable(typeof(CreateOrderRequest))]
public partial class SyvoBexJsonContext : JsonSerializerContext;
