/*
 * Defines the request and response shapes exchanged as JSON with the SyvoBex API, along with a
 * source-generated serializer context that registers them. Only the types listed on the context
 * get generated metadata, so a new type must be added there before it can be serialized through
 * it. Reading ignores case, so these PascalCase properties match camelCase JSON without
 * per-property names. Writing leaves out null properties, so any request field left unset is not
 * sent at all. Numbers sent as quoted strings still parse, and enums are read and written by name
 * rather than by number.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace SyvoBex.Net.Api;

/// <summary>
/// The token starts as an empty string rather than null, so it is always written even when never
/// assigned.
/// </summary>
public sealed class RefreshSessionRequest
{
    public string RefreshToken { get; set; } = "";
}

/// <summary>
/// Every field is nullable, so the serializer only sends the fields the caller sets; unset options
/// are left out rather than sent as null.
/// </summary>
public sealed class CreateOrderRequest
{
    public string? ExternalId { get; set; }
    public string? MarketId { get; set; }
    public string? ParticipantId { get; set; }
    public string? Type { get; set; }
    public string? Side { get; set; }
    public double? Price { get; set; }
    public double? Stake { get; set; }
    public string? Target { get; set; }
    /// <summary>
    /// Kept as a string, so the serializer sends it exactly as given without applying any date
    /// format.
    /// </summary>
    public string? ExpiresAt { get; set; }
    public bool? PostOnly { get; set; }
    public double? StopPrice { get; set; }
}

public sealed class EventResponse
{
    public string? Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? SeriesName { get; set; }
    public string? Description { get; set; }
    public DateTimeOffset? CreatedAt { get; set; }
    public DateTimeOffset? LastModifiedAt { get; set; }
    public DateTimeOffset? StartsAt { get; set; }
    public DateTimeOffset? EndsAt { get; set; }
    public DateTimeOffset? CreationTime { get; set; }
    public bool? LimitsReached { get; set; }
    public Category? Category { get; set; }
    public ParticipantSummary[]? Participants { get; set; }
}

/// <summary>
/// The explicit names match what case-insensitive reading would already accept, but they also fix
/// the exact lowercase names used when writing.
/// </summary>
public sealed class ParticipantSummary
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }
    [JsonPropertyName("code")]
    public string? Code { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("type")]
    public global::SyvoBex.Net.Api.Type? Type { get; set; }
    [JsonPropertyName("active")]
    public bool? Active { get; set; }
}

public sealed class Range
{
    [JsonPropertyName("min")]
    public int? Min { get; set; }
    [JsonPropertyName("max")]
    public int? Max { get; set; }
}

/// <summary>
/// The underscore-prefixed names need explicit mapping, because ignoring case alone would not match
/// "_pageNumber" to PageNumber.
/// </summary>
public sealed class PageMeta
{
    [JsonPropertyName("_pageNumber")]
    public int? PageNumber { get; set; }
    [JsonPropertyName("_pageSize")]
    public int? PageSize { get; set; }
    [JsonPropertyName("_totalElements")]
    public long? TotalElements { get; set; }
    [JsonPropertyName("_totalPages")]
    public int? TotalPages { get; set; }
}

/// <summary>
/// A transfer pairs the resting maker order and the incoming taker order with the trade that
/// matched them.
/// </summary>
public sealed class TransferResponse
{
    public string? Id { get; set; }
    public DateTimeOffset? CreatedAt { get; set; }
    public OrderResponse? Maker { get; set; }
    public OrderResponse? Taker { get; set; }
    public TradeResponse? Trade { get; set; }
}

/// <summary>
/// Data is null when the response has no "data" property, which is not the same as an empty page.
/// </summary>
public sealed class PagedTradeResponse
{
    public TradeResponse[]? Data { get; set; }
    public PageMeta? PageMeta { get; set; }
}

public sealed class CurrencyResponse
{
    public string? ExternalId { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? Tag { get; set; }
    public string? Symbol { get; set; }
    public double? Price { get; set; }
    public double? Commission { get; set; }
    /// <summary>
    /// Precision is read as a floating-point number, so fractional values from the API are kept.
    /// </summary>
    public double? Precision { get; set; }
    public bool? Active { get; set; }
}

public sealed class PagedEventResponse
{
    public EventResponse[]? Data { get; set; }
    public PageMeta? PageMeta { get; set; }
}

public sealed class CategoryResponse
{
    public string? Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
}

/// <summary>
/// JSON serializer context for SyvoBex API types.
/// Uses JsonSourceGenerationOptions to configure case-insensitive reading, null handling, number handling and string enums.
/// </summary>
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
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString,
    UseStringEnumConverter = true)]
public partial class SyvoBexJsonContext : JsonSerializerContext
{
}
