/*
 * Defines the shapes of outgoing subscription requests and incoming messages for the Betfair
 * exchange stream. The two request types carry a default operation name, a required Id and
 * segmentation switched on by default. They wrap filter objects that name the markets, the fields
 * and an optional ladder depth. Incoming messages share one StreamMessage type whose members are
 * all nullable, so any message kind can be read into it and the fields a message lacks stay null.
 * Market changes nest runner changes, and order changes nest runner changes that in turn nest
 * orders.
 */
namespace Betfair.Stock.Stream;

public sealed class MarketSubscriptionRequest
{
    /// <summary>
    /// The default supplies the operation name, and the init accessor means it can only be replaced
    /// at construction.
    /// </summary>
    public string Op { get; init; } = "marketSubscription";
    /// <summary>
    /// Being required, the compiler rejects any initializer that does not set Id.
    /// </summary>
    public required int Id { get; init; }
    public bool SegmentationEnabled { get; init; } = true;
    public required StreamMarketFilter MarketFilter { get; init; }
    public required MarketDataFilter MarketDataFilter { get; init; }
}

public sealed class OrderSubscriptionRequest
{
    public string Op { get; init; } = "orderSubscription";
    public required int Id { get; init; }
    public bool SegmentationEnabled { get; init; } = true;
    /// <summary>
    /// Each request gets a fresh filter, so IncludeOverallPosition is false unless the caller
    /// passes a filter of its own.
    /// </summary>
    public OrderFilter OrderFilter { get; init; } = new();
}

public sealed class OrderFilter
{
    public bool IncludeOverallPosition { get; init; }
}

public sealed class StreamMarketFilter
{
    public required List<string> MarketIds { get; init; }
}

public sealed class MarketDataFilter
{
    public required List<string> Fields { get; init; }
    /// <summary>
    /// Left null, no ladder depth is set on the request.
    /// </summary>
    public int? LadderLevels { get; init; }
}

/// <summary>
/// Because every member is nullable, status replies, connection messages and change messages all
/// fit this one type, and readers must check which members are present.
/// </summary>
public sealed class StreamMessage
{
    public string? Op { get; set; }
    public int? Id { get; set; }
    public string? StatusCode { get; set; }
    public string? ErrorCode { get; set; }
    public string? ErrorMessage { get; set; }
    public bool? ConnectionClosed { get; set; }
    public string? ConnectionId { get; set; }
    public int? ConnectionsAvailable { get; set; }
    public string? Ct { get; set; }
    public string? Clk { get; set; }
    public string? InitialClk { get; set; }
    public long? Pt { get; set; }
    public List<MarketChange>? Mc { get; set; }
    public List<OrderMarketChange>? Oc { get; set; }
}

public sealed class MarketChange
{
    public string? Id { get; set; }
    public bool? Img { get; set; }
    public decimal? Tv { get; set; }
    public bool? Con { get; set; }
    public MarketDefinition? MarketDefinition { get; set; }
    public List<RunnerChange>? Rc { get; set; }
}

public sealed class MarketDefinition
{
    public string? Status { get; set; }
    public bool? InPlay { get; set; }
    public int? BetDelay { get; set; }
    public string? MarketType { get; set; }
    public string? EventId { get; set; }
    public string? EventTypeId { get; set; }
    public List<RunnerDefinition>? Runners { get; set; }
}

public sealed class RunnerDefinition
{
    /// <summary>
    /// Id is a non-nullable long, so a runner definition that never sets it holds zero.
    /// </summary>
    public long Id { get; set; }
    public string? Status { get; set; }
    public int? SortPriority { get; set; }
    public decimal? Hc { get; set; }
}

public sealed class RunnerChange
{
    public long Id { get; set; }
    public decimal? Hc { get; set; }
    public List<decimal[]>? Atb { get; set; }
    public List<decimal[]>? Atl { get; set; }
    public List<decimal[]>? Trd { get; set; }
    public decimal? Ltp { get; set; }
    public decimal? Tv { get; set; }
}

public sealed class OrderMarketChange
{
    public string? Id { get; set; }
    public bool? Closed { get; set; }
    public bool? FullImage { get; set; }
    public List<OrderRunnerChange>? Orc { get; set; }
}

public sealed class OrderRunnerChange
{
    public long Id { get; set; }
    public decimal? Hc { get; set; }
    public bool? FullImage { get; set; }
    public List<UnmatchedOrder>? Uo { get; set; }
}

public sealed class UnmatchedOrder
{
    public string? Id { get; set; }
    /// <summary>
    /// P and S are non-nullable, so unset values hold zero rather than null, unlike the nullable
    /// decimals further down.
    /// </summary>
    public decimal P { get; set; }
    public decimal S { get; set; }
    public string? Side { get; set; }
    public string? Status { get; set; }
    public string? Pt { get; set; }
    public long? Pd { get; set; }
    public long? Md { get; set; }
    public long? Cd { get; set; }
    public long? Ld { get; set; }
    public decimal? Avp { get; set; }
    public decimal? Sm { get; set; }
    public decimal? Sr { get; set; }
    public decimal? Sl { get; set; }
    public decimal? Sc { get; set; }
    public decimal? Sv { get; set; }
}
