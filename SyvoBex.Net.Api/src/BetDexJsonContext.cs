/*
 * Builds a compile-time System.Text.Json serializer context for the API's listed response and
 * request types, so their serialization metadata is generated ahead of time instead of found by
 * reflection; any new request or response type needs its own JsonSerializable line here to be
 * handled through this context.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

// These options apply to every listed type: JSON names match properties regardless of case, null
// properties are left out of written request bodies, a number sent as a string such as "1.5" still
// reads into a numeric property, and enums are read and written as their names.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
#region Responses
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
#endregion
#region Request
[JsonSerializable(typeof(CreateSessionRequest))]
[JsonSerializable(typeof(RefreshSessionRequest))]
[JsonSerializable(typeof(CreateOrderRequest))]
#endregion
public partial class BetDexJsonContext : JsonSerializerContext
{
}
