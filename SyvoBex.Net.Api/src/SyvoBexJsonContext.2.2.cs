using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]

// Responses
[JsonSerializable(typeof(SessionResponse))]
[JsonSerializable(typeof(OrderResponse))]
[JsonSerializable(typeof(TradeResponse))]
[JsonSerializable(typeof(PagedMarketResponse))]
[JsonSerializable(typeof(MarketResponse))]
[JsonSerializable(typeof(MarketPriceLadderResponse))]
[JsonSerializable(typeof(MarketLiquiditiesResponse))]
[JsonSerializable(typeof(PagedMarketPositionResponse))]
[JsonSerializable(typeof(WalletResponse))]
[JsonSerializable(typeof(WalletMetricsResponse))]
[JsonSerializable(typeof(PagedTransactionResponse))]
[JsonSerializable(typeof(TransferResponse))]
[JsonSerializable(typeof(PagedTradeResponse))]
[JsonSerializable(typeof(CurrencyResponse))]
[JsonSerializable(typeof(PagedEventResponse))]
[JsonSerializable(typeof(CategoryResponse))]

// Requests
[JsonSerializable(typeof(CreateSessionRequest))]
[JsonSerializable(typeof(RefreshSessionRequest))]
[JsonSerializable(typeof(CreateOrderRequest))]

public partial class SyvoBexJsonContext : JsonSerializerContext;
