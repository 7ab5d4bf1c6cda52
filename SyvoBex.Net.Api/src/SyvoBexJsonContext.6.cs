/*
 * Declares a System.Text.Json source-generated serializer context that covers the listed response
 * and request types, so they can be read and written without runtime reflection. The source
 * generator supplies the rest of this partial class: one type-info property per listed type, all
 * sharing the options set below. Nested types that these types reference also get metadata through
 * the generator, but a type that is neither listed nor reachable from a listed one has no type
 * info here and cannot be handled through this context.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using SyvoBex.Net.Configuration;

namespace SyvoBex.Net.Api
{
    // These options apply to every listed type. Property names match regardless of case when
    // reading. Properties whose value is null are left out when writing. Numbers quoted as
    // strings, such as "12.5", still read into numeric properties. Enums are written and read by
    // member name rather than by integer value.
    [JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        UseStringEnumConverter = true
    )]

    // ========================================
    // Authentication
    // ========================================
    [JsonSerializable(typeof(SessionResponse))]
    [JsonSerializable(typeof(OrderResponse))]
    [JsonSerializable(typeof(TradeResponse))]

    // ========================================
    // Markets
    // ========================================
    [JsonSerializable(typeof(PagedMarketResponse))]
    [JsonSerializable(typeof(MarketResponse))]
    [JsonSerializable(typeof(MarketPriceLadderResponse))]
    [JsonSerializable(typeof(MarketLiquiditiesResponse))]

    // ========================================
    // Wallets
    // ========================================
    [JsonSerializable(typeof(WalletResponse))]
    [JsonSerializable(typeof(WalletMetricsResponse))]
    [JsonSerializable(typeof(PagedTransactionResponse))]

    // ========================================
    // Positions
    // ========================================
    [JsonSerializable(typeof(PagedMarketPositionResponse))]

    // ========================================
    // Transfers
    // ========================================
    [JsonSerializable(typeof(TransferResponse))]

    // ========================================
    // Trades
    // ========================================
    [JsonSerializable(typeof(PagedTradeResponse))]

    // ========================================
    // Currencies
    // ========================================
    [JsonSerializable(typeof(CurrencyResponse))]

    // ========================================
    // Events
    // ========================================
    [JsonSerializable(typeof(PagedEventResponse))]

    // ========================================
    // Categories
    // ========================================
    [JsonSerializable(typeof(CategoryResponse))]

    // ========================================
    // Request Types
    // ========================================
    [JsonSerializable(typeof(CreateSessionRequest))]
    [JsonSerializable(typeof(RefreshSessionRequest))]
    [JsonSerializable(typeof(CreateOrderRequest))]

    public partial class SyvoBexJsonContext : JsonSerializerContext;
}
