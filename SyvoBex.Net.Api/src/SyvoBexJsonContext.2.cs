using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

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
[JsonSerializable(typeof(CreateOrderRequest))]
public partial class SyvoBexJsonContext : JsonSerializerContext;
