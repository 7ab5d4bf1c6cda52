using System.Text.Json.Serialization;

namespace Betfair.Net.Api.Enums;

/// <summary>
/// Market lifecycle status returned by <c>listMarketBook</c>.
/// </summary>
public enum BetfairMarketStatus
{
    /// <summary>
    /// Zero value of the enum. Status properties are nullable, so null marks a missing field and
    /// Unknown is a separate case.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Market created; not yet open for betting.
    /// </summary>
    Inactive,

    /// <summary>
    /// Market open for betting.
    /// </summary>
    Open,

    /// <summary>
    /// Market temporarily closed to betting.
    /// </summary>
    Suspended,

    /// <summary>
    /// Market closed.
    /// </summary>
    Closed,
}

/// <summary>
/// Per-instruction status on place or cancel operations.
/// </summary>
public enum BetfairInstructionStatus
{
    Unknown = 0,

    /// <summary>
    /// Instruction processed successfully.
    /// </summary>
    Success,

    /// <summary>
    /// Instruction failed; see the error code for details.
    /// </summary>
    Failure,

    /// <summary>
    /// Instruction did not complete in the time allowed.
    /// </summary>
    Timeout,
}

/// <summary>
/// Execution status on place or cancel operations.
/// </summary>
public enum BetfairExecutionStatus
{
    Unknown = 0,

    Success,
    Failure,

    /// <summary>
    /// Pins the wire text to the underscore form. Success, Failure and Timeout carry no attribute
    /// and rely on the converter's own mapping.
    /// </summary>
    [JsonStringEnumMemberName("PROCESSED_WITH_ERRORS")]
    ProcessedWithErrors,

    Timeout,
}

/// <summary>
/// Order status in <c>listCurrentOrders</c>.
/// </summary>
public enum BetfairOrderStatus
{
    /// <summary>
    /// Zero value; a non-nullable BetfairOrderStatus left unassigned reads as Unknown.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Waiting to be processed by the exchange.
    /// </summary>
    Pending,

    /// <summary>
    /// Order processing complete.
    /// </summary>
    [JsonStringEnumMemberName("EXECUTION_COMPLETE")]
    ExecutionComplete,

    /// <summary>
    /// Bet still active.
    /// </summary>
    Executable,

    /// <summary>
    /// Order expired.
    /// </summary>
    Expired,
}

/// <summary>
/// Order type when placing a bet.
/// </summary>
public enum BetfairOrderType
{
    /// <summary>
    /// PlaceInstruction.OrderType starts at Limit, so this value appears only if set explicitly.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Standard limit order at the requested price and size.
    /// </summary>
    Limit,

    /// <summary>
    /// Limit-on-close starting price order.
    /// </summary>
    [JsonStringEnumMemberName("LIMIT_ON_CLOSE")]
    LimitOnClose,

    /// <summary>
    /// Market-on-close starting price order.
    /// </summary>
    [JsonStringEnumMemberName("MARKET_ON_CLOSE")]
    MarketOnClose,
}
