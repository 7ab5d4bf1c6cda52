/*
 * Defines the request and report objects for placing, cancelling and listing orders, and for
 * market profit and loss. A PlaceOrdersRequest carries PlaceInstructions, each holding a
 * LimitOrder, and the reply is a PlaceExecutionReport with a list of PlaceInstructionReports.
 * Cancelling follows the same pattern of request, instruction and report. The current and cleared
 * order listings page with FromRecord and RecordCount and flag further pages with MoreAvailable.
 * Every property has an explicit JsonPropertyName, so a C# property can be renamed without
 * changing the wire format.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Betfair.Net.Api;

/// <summary>Limit order of a place instruction.</summary>
public sealed class LimitOrder
{
    /// <summary>
    /// All three members are required, so a LimitOrder cannot be built without size, price and
    /// persistence type; decimal keeps stake and price digits exact.
    /// </summary>
    [JsonPropertyName("size")]
    public required decimal Size { get; init; }

    [JsonPropertyName("price")]
    public required decimal Price { get; init; }

    /// <summary>
    /// A plain string with no matching constant class in ApiConstants, so the value passes through
    /// exactly as the caller gives it.
    /// </summary>
    [JsonPropertyName("persistenceType")]
    public required string PersistenceType { get; init; }
}

/// <summary>Place instruction.</summary>
public sealed class PlaceInstruction
{
    [JsonPropertyName("selectionId")]
    public required long SelectionId { get; init; }

    /// <summary>
    /// Neither required nor nullable, so an instruction that leaves it unset carries a handicap of
    /// 0.
    /// </summary>
    [JsonPropertyName("handicap")]
    public decimal Handicap { get; init; }

    [JsonPropertyName("side")]
    public required string Side { get; init; }

    [JsonPropertyName("limitOrder")]
    public required LimitOrder LimitOrder { get; init; }

    [JsonPropertyName("customerOrderRef")]
    public string? CustomerOrderRef { get; init; }

    /// <summary>
    /// Defaults to LIMIT, matching the LimitOrder member, so callers need not set it, though an
    /// initializer can still replace it.
    /// </summary>
    [JsonPropertyName("orderType")]
    public string OrderType { get; init; } = "LIMIT";
}

/// <summary>Request for placeOrders.</summary>
public sealed class PlaceOrdersRequest
{
    [JsonPropertyName("marketId")]
    public required string MarketId { get; init; }

    /// <summary>
    /// Required list, so several instructions for one market go in a single request; the type
    /// itself does not forbid an empty list.
    /// </summary>
    [JsonPropertyName("instructions")]
    public required List<PlaceInstruction> Instructions { get; init; }

    [JsonPropertyName("customerRef")]
    public string? CustomerRef { get; init; }
}

/// <summary>Result of placeOrders.</summary>
public sealed class PlaceExecutionReport
{
    /// <summary>
    /// Status and ErrorCode are plain nullable strings; unlike IdentityResponse, no IsSuccess
    /// helper exists, so callers judge the outcome from them.
    /// </summary>
    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    /// <summary>
    /// Null when the reply omits it; each entry reports on one instruction with its BetId and
    /// matched amounts.
    /// </summary>
    [JsonPropertyName("instructionReports")]
    public List<PlaceInstructionReport>? InstructionReports { get; init; }
}

/// <summary>Report on one place instruction.</summary>
public sealed class PlaceInstructionReport
{
    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    [JsonPropertyName("orderStatus")]
    public string? OrderStatus { get; init; }

    [JsonPropertyName("betId")]
    public string? BetId { get; init; }

    [JsonPropertyName("placedDate")]
    public DateTimeOffset? PlacedDate { get; init; }

    /// <summary>
    /// Nullable, so an absent value stays null and can be told apart from a real matched amount of
    /// 0.
    /// </summary>
    [JsonPropertyName("averagePriceMatched")]
    public decimal? AveragePriceMatched { get; init; }

    [JsonPropertyName("sizeMatched")]
    public decimal? SizeMatched { get; init; }
}

/// <summary>Cancel instruction.</summary>
public sealed class CancelInstruction
{
    [JsonPropertyName("betId")]
    public required string BetId { get; init; }

    /// <summary>
    /// Optional and nullable, while BetId is required, so a CancelInstruction needs only the bet it
    /// acts on.
    /// </summary>
    [JsonPropertyName("sizeReduction")]
    public decimal? SizeReduction { get; init; }
}

/// <summary>Request for cancelOrders.</summary>
public sealed class CancelOrdersRequest
{
    [JsonPropertyName("marketId")]
    public required string MarketId { get; init; }

    [JsonPropertyName("instructions")]
    public required List<CancelInstruction> Instructions { get; init; }
}

/// <summary>Result of cancelOrders.</summary>
public sealed class CancelExecutionReport
{
    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("instructionReports")]
    public List<CancelInstructionReport>? InstructionReports { get; init; }
}

/// <summary>Report on one cancel instruction.</summary>
public sealed class CancelInstructionReport
{
    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; init; }

    /// <summary>
    /// SizeCancelled and CancelledDate stay null when the reply leaves them out.
    /// </summary>
    [JsonPropertyName("sizeCancelled")]
    public decimal? SizeCancelled { get; init; }

    [JsonPropertyName("cancelledDate")]
    public DateTimeOffset? CancelledDate { get; init; }
}

/// <summary>Request for listCurrentOrders.</summary>
public sealed class ListCurrentOrdersRequest
{
    /// <summary>
    /// Both filters are optional lists and stay null when unset.
    /// </summary>
    [JsonPropertyName("betIds")]
    public List<string>? BetIds { get; init; }

    [JsonPropertyName("marketIds")]
    public List<string>? MarketIds { get; init; }

    [JsonPropertyName("orderProjection")]
    public string? OrderProjection { get; init; }

    /// <summary>
    /// Paging is by offset: with RecordCount 100, the first page uses FromRecord 0 and the second
    /// uses FromRecord 100. Both are plain ints that default to 0.
    /// </summary>
    [JsonPropertyName("fromRecord")]
    public int FromRecord { get; init; }

    [JsonPropertyName("recordCount")]
    public int RecordCount { get; init; }
}

/// <summary>Result of listCurrentOrders.</summary>
public sealed class CurrentOrderSummaryReport
{
    /// <summary>
    /// Null when the reply carries no orders list, so check it before iterating.
    /// </summary>
    [JsonPropertyName("currentOrders")]
    public List<CurrentOrderSummary>? CurrentOrders { get; init; }

    /// <summary>
    /// A plain bool defaulting to false, so a reply that omits it reads as having no further pages.
    /// </summary>
    [JsonPropertyName("moreAvailable")]
    public bool MoreAvailable { get; init; }
}

/// <summary>Current (unsettled) order.</summary>
public sealed class CurrentOrderSummary
{
    [JsonPropertyName("betId")]
    public string? BetId { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("selectionId")]
    public long SelectionId { get; init; }

    /// <summary>
    /// Reuses the PriceSize pair from the market models to hold the order's price and size.
    /// </summary>
    [JsonPropertyName("priceSize")]
    public PriceSize? PriceSize { get; init; }

    [JsonPropertyName("side")]
    public string? Side { get; init; }

    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("persistenceType")]
    public string? PersistenceType { get; init; }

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

/// <summary>Request for listClearedOrders.</summary>
public sealed class ListClearedOrdersRequest
{
    /// <summary>
    /// The only required member; like PersistenceType, it has no constant class here and is sent
    /// exactly as given.
    /// </summary>
    [JsonPropertyName("betStatus")]
    public required string BetStatus { get; init; }

    [JsonPropertyName("marketIds")]
    public List<string>? MarketIds { get; init; }

    /// <summary>
    /// Reuses TimeRange, so either end of the settled range may be left open.
    /// </summary>
    [JsonPropertyName("settledDateRange")]
    public TimeRange? SettledDateRange { get; init; }

    [JsonPropertyName("groupBy")]
    public string? GroupBy { get; init; }

    /// <summary>
    /// Pairs with ClearedOrderSummary.ItemDescription, which stays null when the reply has no
    /// description.
    /// </summary>
    [JsonPropertyName("includeItemDescription")]
    public bool IncludeItemDescription { get; init; }

    [JsonPropertyName("fromRecord")]
    public int FromRecord { get; init; }

    [JsonPropertyName("recordCount")]
    public int RecordCount { get; init; }
}

/// <summary>Result of listClearedOrders.</summary>
public sealed class ClearedOrderSummaryReport
{
    [JsonPropertyName("clearedOrders")]
    public List<ClearedOrderSummary>? ClearedOrders { get; init; }

    [JsonPropertyName("moreAvailable")]
    public bool MoreAvailable { get; init; }
}

/// <summary>Cleared (settled) order.</summary>
public sealed class ClearedOrderSummary
{
    [JsonPropertyName("eventTypeId")]
    public string? EventTypeId { get; init; }

    [JsonPropertyName("eventId")]
    public string? EventId { get; init; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("selectionId")]
    public long SelectionId { get; init; }

    [JsonPropertyName("betId")]
    public string? BetId { get; init; }

    [JsonPropertyName("placedDate")]
    public DateTimeOffset? PlacedDate { get; init; }

    [JsonPropertyName("side")]
    public string? Side { get; init; }

    [JsonPropertyName("betOutcome")]
    public string? BetOutcome { get; init; }

    [JsonPropertyName("priceRequested")]
    public decimal? PriceRequested { get; init; }

    [JsonPropertyName("settledDate")]
    public DateTimeOffset? SettledDate { get; init; }

    [JsonPropertyName("lastMatchedDate")]
    public DateTimeOffset? LastMatchedDate { get; init; }

    /// <summary>
    /// Commission, profit and the price fields are nullable decimals, so values absent from a reply
    /// stay null rather than becoming 0.
    /// </summary>
    [JsonPropertyName("commission")]
    public decimal? Commission { get; init; }

    [JsonPropertyName("priceMatched")]
    public decimal? PriceMatched { get; init; }

    [JsonPropertyName("sizeSettled")]
    public decimal? SizeSettled { get; init; }

    [JsonPropertyName("profit")]
    public decimal? Profit { get; init; }

    [JsonPropertyName("sizeCancelled")]
    public decimal? SizeCancelled { get; init; }

    [JsonPropertyName("itemDescription")]
    public ItemDescription? ItemDescription { get; init; }
}

/// <summary>Readable description of a cleared order.</summary>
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

/// <summary>Request for listMarketProfitAndLoss.</summary>
public sealed class ListMarketProfitAndLossRequest
{
    [JsonPropertyName("marketIds")]
    public required List<string> MarketIds { get; init; }

    /// <summary>
    /// Both flags default to false when not set.
    /// </summary>
    [JsonPropertyName("includeSettledBets")]
    public bool IncludeSettledBets { get; init; }

    [JsonPropertyName("netOfCommission")]
    public bool NetOfCommission { get; init; }
}

/// <summary>Result of listMarketProfitAndLoss.</summary>
public sealed class MarketProfitAndLoss
{
    [JsonPropertyName("marketId")]
    public string? MarketId { get; init; }

    [JsonPropertyName("commissionApplied")]
    public decimal? CommissionApplied { get; init; }

    [JsonPropertyName("profitAndLosses")]
    public List<RunnerProfitAndLoss>? ProfitAndLosses { get; init; }
}

/// <summary>Profit and loss of one runner.</summary>
public sealed class RunnerProfitAndLoss
{
    [JsonPropertyName("selectionId")]
    public long SelectionId { get; init; }

    /// <summary>
    /// IfWin and IfLose are nullable, so a runner reported without one keeps it null rather than 0.
    /// </summary>
    [JsonPropertyName("ifWin")]
    public decimal? IfWin { get; init; }

    [JsonPropertyName("ifLose")]
    public decimal? IfLose { get; init; }
}
