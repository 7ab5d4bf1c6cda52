using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

// Response types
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

// Request types
[JsonSerializable(typeof(CreateSessionRequest))]
[JsonSerializable(typeof(CreateOrderRequest))]
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true
)]
public partial class SyvoBexJsonContext : JsonSerializerContext
{
}
