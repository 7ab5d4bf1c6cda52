using System.Text.Json.Serialization;
using Betfair.Net.Api.Enums;

namespace Betfair.Net.Api.Orders;

/// <summary>
/// Outcome block for cancel operations.
/// </summary>
public sealed class CancelExecutionReport
{
    [JsonPropertyName("status")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairExecutionStatus>))]
    public BetfairExecutionStatus? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    /// <summary>
    /// Per-instruction outcomes; the batch Status alone does not say which cancels succeeded.
    /// </summary>
    [JsonPropertyName("instructionReports")]
    public List<CancelInstructionReport>? InstructionReports { get; init; }
}

/// <summary>
/// A reduction or full cancellation of an existing bet.
/// </summary>
public sealed class CancelInstruction
{
    /// <summary>
    /// The id returned in PlaceInstructionReport.BetId, kept as a string rather than a number.
    /// </summary>
    [JsonPropertyName("betId")]
    public required string BetId { get; init; }

    /// <summary>
    /// Reduce stake by this amount; omit to cancel fully.
    /// </summary>
    [JsonPropertyName("sizeReduction")]
    public decimal? SizeReduction { get; init; }
}

/// <summary>
/// Per-instruction result of <c>cancelOrders</c>.
/// </summary>
public sealed class CancelInstructionReport
{
    [JsonPropertyName("status")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairInstructionStatus>))]
    public BetfairInstructionStatus? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    /// <summary>
    /// Read with SizeReduction above: reducing an unmatched stake of 10 by 4 reports 4 here and
    /// leaves 6 on the exchange.
    /// </summary>
    [JsonPropertyName("sizeCancelled")]
    public decimal? SizeCancelled { get; init; }

    [JsonPropertyName("cancelledDate")]
    public DateTimeOffset? CancelledDate { get; init; }
}

/// <summary>
/// Request body for <c>cancelOrders</c>.
/// </summary>
public sealed class CancelOrdersRequest
{
    /// <summary>
    /// All instructions in one request act on this single market.
    /// </summary>
    [JsonPropertyName("marketId")]
    public required string MarketId { get; init; }

    /// <summary>
    /// Required, but the compiler accepts an empty list.
    /// </summary>
    [JsonPropertyName("instructions")]
    public required List<CancelInstruction> Instructions { get; init; }
}

/// <summary>
/// Settled order summary from <c>listClearedOrders</c>.
/// </summary>
public sealed class ClearedOrderSummary
{
    [JsonPropertyName("eventTypeId")]
    public string? EventTypeId { get; init; }

    [JsonPropertyName("eventId")]
    public string? EventId { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    /// <summary>
    /// Not nullable, so a missing selectionId reads as 0.
    /// </summary>
    [JsonPropertyName("selectionId")]
    public long SelectionId { get; init; }

    [JsonPropertyName("betId")]
    public string? BetId { get; init; }

    [JsonPropertyName("placedDate")]
    public DateTimeOffset? PlacedDate { get; init; }

    [JsonPropertyName("side")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairSide>))]
    public BetfairSide? Side { get; init; }

    /// <summary>
    /// Plain string rather than an enum.
    /// </summary>
    [JsonPropertyName("betOutcome")]
    public string? BetOutcome { get; init; }

    /// <summary>
    /// Odds requested when the order was placed.
    /// </summary>
    [JsonPropertyName("priceRequested")]
    public decimal? PriceRequested { get; init; }

    [JsonPropertyName("settledDate")]
    public DateTimeOffset? SettledDate { get; init; }

    [JsonPropertyName("lastMatchedDate")]
    public DateTimeOffset? LastMatchedDate { get; init; }

    [JsonPropertyName("commission")]
    public decimal? Commission { get; init; }

    /// <summary>
    /// Average matched odds for the bet.
    /// </summary>
    [JsonPropertyName("priceMatched")]
    public decimal? PriceMatched { get; init; }

    /// <summary>
    /// Stake settled.
    /// </summary>
    [JsonPropertyName("sizeSettled")]
    public decimal? SizeSettled { get; init; }

    /// <summary>
    /// Profit or loss on this bet (negative for losses).
    /// </summary>
    [JsonPropertyName("profit")]
    public decimal? Profit { get; init; }

    /// <summary>
    /// Unfilled stake when the bet was cancelled or lapsed.
    /// </summary>
    [JsonPropertyName("sizeCancelled")]
    public decimal? SizeCancelled { get; init; }

    /// <summary>
    /// Requested through ListClearedOrdersRequest.IncludeItemDescription.
    /// </summary>
    [JsonPropertyName("itemDescription")]
    public ItemDescription? ItemDescription { get; init; }
}

/// <summary>
/// Response from <c>listClearedOrders</c>.
/// </summary>
public sealed class ClearedOrderSummaryReport
{
    [JsonPropertyName("clearedOrders")]
    public List<ClearedOrderSummary>? ClearedOrders { get; init; }

    /// <summary>
    /// Paging flag. If the request had FromRecord 0 and 100 orders came back, true here means the
    /// next request starts at FromRecord 100.
    /// </summary>
    [JsonPropertyName("moreAvailable")]
    public bool MoreAvailable { get; init; }
}

/// <summary>
/// Detail of an open or unconfirmed bet from <c>listCurrentOrders</c>.
/// </summary>
public sealed class CurrentOrderSummary
{
    [JsonPropertyName("betId")]
    public string? BetId { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("selectionId")]
    public long SelectionId { get; init; }

    /// <summary>
    /// The order's own price and stake, reusing the PriceSize shape.
    /// </summary>
    [JsonPropertyName("priceSize")]
    public PriceSize? PriceSize { get; init; }

    [JsonPropertyName("side")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairSide>))]
    public BetfairSide? Side { get; init; }

    [JsonPropertyName("status")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairOrderStatus>))]
    public BetfairOrderStatus? Status { get; init; }

    [JsonPropertyName("persistenceType")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairPersistence>))]
    public BetfairPersistence? PersistenceType { get; init; }

    [JsonPropertyName("placedDate")]
    public DateTimeOffset? PlacedDate { get; init; }

    [JsonPropertyName("matchedDate")]
    public DateTimeOffset? MatchedDate { get; init; }

    [JsonPropertyName("averagePriceMatched")]
    public decimal? AveragePriceMatched { get; init; }

    [JsonPropertyName("sizeMatched")]
    public decimal? SizeMatched { get; init; }

    [JsonPropertyName("sizeRemaining")]
    public decimal? SizeRemaining { get; init; }

    [JsonPropertyName("sizeLapsed")]
    public decimal? SizeLapsed { get; init; }

    [JsonPropertyName("sizeCancelled")]
    public decimal? SizeCancelled { get; init; }

    [JsonPropertyName("sizeVoided")]
    public decimal? SizeVoided { get; init; }

    [JsonPropertyName("customerOrderRef")]
    public string? CustomerOrderRef { get; init; }
}

/// <summary>
/// Response from <c>listCurrentOrders</c> (BETTING operation).
/// </summary>
public sealed class CurrentOrderSummaryReport
{
    [JsonPropertyName("currentOrders")]
    public List<CurrentOrderSummary>? CurrentOrders { get; init; }

    /// <summary>
    /// Same paging rule as ClearedOrderSummaryReport, driven by
    /// ListCurrentOrdersRequest.FromRecord.
    /// </summary>
    [JsonPropertyName("moreAvailable")]
    public bool MoreAvailable { get; init; }
}

/// <summary>
/// Human-readable descriptors for settled bets.
/// </summary>
public sealed class ItemDescription
{
    [JsonPropertyName("eventTypeDesc")]
    public string? EventTypeDesc { get; init; }

    [JsonPropertyName("eventDesc")]
    public string? EventDesc { get; init; }

    [JsonPropertyName("marketDesc")]
    public string? MarketDesc { get; init; }

    [JsonPropertyName("runnerDesc")]
    public string? RunnerDesc { get; init; }
}

/// <summary>
/// Size, price and persistence for a standard limit order.
/// </summary>
public sealed class LimitOrder
{
    /// <summary>
    /// Stake amount (volume) sent to the exchange.
    /// </summary>
    [JsonPropertyName("size")]
    public required decimal Size { get; init; }

    /// <summary>
    /// Limit price in decimal odds.
    /// </summary>
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }

    /// <summary>
    /// Required and not nullable, so each order has to name its persistence explicitly.
    /// </summary>
    [JsonPropertyName("persistenceType")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairPersistence>))]
    public required BetfairPersistence PersistenceType { get; init; }
}

/// <summary>
/// Request body for <c>listClearedOrders</c>.
/// </summary>
public sealed class ListClearedOrdersRequest
{
    /// <summary>
    /// Required plain string; the compiler checks only that it is set, not its value.
    /// </summary>
    [JsonPropertyName("betStatus")]
    public required string BetStatus { get; init; }

    [JsonPropertyName("marketIds")]
    public List<string>? MarketIds { get; init; }

    [JsonPropertyName("settledDateRange")]
    public TimeRange? SettledDateRange { get; init; }

    [JsonPropertyName("groupBy")]
    public string? GroupBy { get; init; }

    [JsonPropertyName("includeItemDescription")]
    public bool IncludeItemDescription { get; init; }

    /// <summary>
    /// Start offset of the page; left unset it is 0.
    /// </summary>
    [JsonPropertyName("fromRecord")]
    public int FromRecord { get; init; }

    /// <summary>
    /// Not nullable, so an unset count is 0. With default serializer options it is written as 0,
    /// not omitted.
    /// </summary>
    [JsonPropertyName("recordCount")]
    public int RecordCount { get; init; }
}

/// <summary>
/// Request body for <c>listCurrentOrders</c> (BETTING operation).
/// </summary>
public sealed class ListCurrentOrdersRequest
{
    /// <summary>
    /// Bet ids as returned in PlaceInstructionReport.BetId.
    /// </summary>
    [JsonPropertyName("betIds")]
    public List<string>? BetIds { get; init; }

    [JsonPropertyName("marketIds")]
    public List<string>? MarketIds { get; init; }

    /// <summary>
    /// <c>EXECUTABLE</c> or <c>ALL</c>.
    /// </summary>
    [JsonPropertyName("orderProjection")]
    public string? OrderProjection { get; init; }

    [JsonPropertyName("fromRecord")]
    public int FromRecord { get; init; }

    [JsonPropertyName("recordCount")]
    public int RecordCount { get; init; }
}

/// <summary>
/// Request body for <c>listMarketProfitAndLoss</c>.
/// </summary>
public sealed class ListMarketProfitAndLossRequest
{
    [JsonPropertyName("marketIds")]
    public required List<string> MarketIds { get; init; }

    /// <summary>
    /// Plain bool, so unset means false, not absent; the same holds for NetOfCommission.
    /// </summary>
    [JsonPropertyName("includeSettledBets")]
    public bool IncludeSettledBets { get; init; }

    [JsonPropertyName("netOfCommission")]
    public bool NetOfCommission { get; init; }
}

/// <summary>
/// Profit and loss summary for a market.
/// </summary>
public sealed class MarketProfitAndLoss
{
    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("commissionApplied")]
    public decimal? CommissionApplied { get; init; }

    [JsonPropertyName("profitAndLosses")]
    public List<RunnerProfitAndLoss>? ProfitAndLosses { get; init; }
}

/// <summary>
/// Outcome block for place operations.
/// </summary>
public sealed class PlaceExecutionReport
{
    /// <summary>
    /// Outcome for the whole batch. Which orders went through shows only in InstructionReports,
    /// notably under ProcessedWithErrors.
    /// </summary>
    [JsonPropertyName("status")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairExecutionStatus>))]
    public BetfairExecutionStatus? Status { get; init; }

    /// <summary>
    /// Raw text, so codes that no enum lists still come through.
    /// </summary>
    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("instructionReports")]
    public List<PlaceInstructionReport>? InstructionReports { get; init; }
}

/// <summary>
/// A single order to place on the exchange.
/// </summary>
public sealed class PlaceInstruction
{
    /// <summary>
    /// Same id as Runner.SelectionId and RunnerCatalog.SelectionId.
    /// </summary>
    [JsonPropertyName("selectionId")]
    public required long SelectionId { get; init; }

    /// <summary>
    /// Handicap for handicap markets; omit or zero for non-handicap markets.
    /// </summary>
    [JsonPropertyName("handicap")]
    public decimal Handicap { get; init; }

    [JsonPropertyName("side")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairSide>))]
    public required BetfairSide Side { get; init; }

    [JsonPropertyName("limitOrder")]
    public required LimitOrder LimitOrder { get; init; }

    /// <summary>
    /// Per-order reference, separate from the batch-level PlaceOrdersRequest.CustomerRef.
    /// CurrentOrderSummary has a field of the same name.
    /// </summary>
    [JsonPropertyName("customerOrderRef")]
    public string? CustomerOrderRef { get; init; }

    /// <summary>
    /// Defaults to Limit, so an instruction built without setting it never carries Unknown, the
    /// enum's zero value.
    /// </summary>
    [JsonPropertyName("orderType")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairOrderType>))]
    public BetfairOrderType OrderType { get; init; } = BetfairOrderType.Limit;
}

/// <summary>
/// Per-instruction result of <c>placeOrders</c>.
/// </summary>
public sealed class PlaceInstructionReport
{
    [JsonPropertyName("status")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairInstructionStatus>))]
    public BetfairInstructionStatus? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    /// <summary>
    /// Separate from Status. Status says whether the instruction itself went through. This says
    /// where the bet now stands, e.g. Executable while it is still active.
    /// </summary>
    [JsonPropertyName("orderStatus")]
    [JsonConverter(typeof(GalmeLia.Net.Json.LooseEnumConverter<BetfairOrderStatus>))]
    public BetfairOrderStatus? OrderStatus { get; init; }

    /// <summary>
    /// Feeds CancelInstruction.BetId and ListCurrentOrdersRequest.BetIds.
    /// </summary>
    [JsonPropertyName("betId")]
    public string? BetId { get; init; }

    [JsonPropertyName("placedDate")]
    public DateTimeOffset? PlacedDate { get; init; }

    /// <summary>
    /// Volume-weighted average matched odds.
    /// </summary>
    [JsonPropertyName("averagePriceMatched")]
    public decimal? AveragePriceMatched { get; init; }

    /// <summary>
    /// Worked with AveragePriceMatched: 4 matched at 2.0 and 6 at 2.5 give SizeMatched 10 and an
    /// average of (4 × 2.0 + 6 × 2.5) / 10 = 2.3.
    /// </summary>
    [JsonPropertyName("sizeMatched")]
    public decimal? SizeMatched { get; init; }
}

/// <summary>
/// Request body for <c>placeOrders</c>.
/// </summary>
public sealed class PlaceOrdersRequest
{
    /// <summary>
    /// Market id occurring in the market catalogue.
    /// </summary>
    [JsonPropertyName("marketId")]
    public required string MarketId { get; init; }

    /// <summary>
    /// Every instruction targets the single MarketId above. Required, yet an empty list still
    /// satisfies the compiler.
    /// </summary>
    [JsonPropertyName("instructions")]
    public required List<PlaceInstruction> Instructions { get; init; }

    /// <summary>
    /// Optional batch reference.
    /// </summary>
    [JsonPropertyName("customerRef")]
    public string? CustomerRef { get; init; }
}

/// <summary>
/// P&amp;L if a specific runner wins or loses.
/// </summary>
public sealed class RunnerProfitAndLoss
{
    [JsonPropertyName("selectionId")]
    public long SelectionId { get; init; }

    /// <summary>
    /// Worked example: a lone back bet of 10 at 3.0 gives IfWin 20 and IfLose -10 on that runner.
    /// </summary>
    [JsonPropertyName("ifWin")]
    public decimal? IfWin { get; init; }

    [JsonPropertyName("ifLose")]
    public decimal? IfLose { get; init; }
}
