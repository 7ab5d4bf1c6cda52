using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Enums;

/// <summary>
/// Open order status
/// </summary>
public enum PolyOpenOrderStatus
{
    /// <summary>
    /// Live
    /// </summary>
    [JsonStringEnumMemberName("LIVE")]
    Live,
    /// <summary>
    /// Invalid
    /// </summary>
    [JsonStringEnumMemberName("INVALID")]
    Invalid,
    /// <summary>
    /// Canceled due to market resolved
    /// </summary>
    [JsonStringEnumMemberName("CANCELED_MARKET_RESOLVED")]
    CanceledMarketResolved,
    /// <summary>
    /// Canceled
    /// </summary>
    [JsonStringEnumMemberName("CANCELED")]
    Canceled,
    /// <summary>
    /// Matched
    /// </summary>
    [JsonStringEnumMemberName("MATCHED")]
    Matched,
    /// <summary>
    /// Unmatched
    /// </summary>
    [JsonStringEnumMemberName("UNMATCHED")]
    Unmatched
}

/// <summary>
/// Order event type
/// </summary>
public enum PolyOrderEventType
{
    /// <summary>
    /// Placement
    /// </summary>
    [JsonStringEnumMemberName("PLACEMENT")]
    Placement,
    /// <summary>
    /// Update
    /// </summary>
    [JsonStringEnumMemberName("UPDATE")]
    Update,
    /// <summary>
    /// Cancellation
    /// </summary>
    [JsonStringEnumMemberName("CANCELLATION")]
    Cancellation
}

/// <summary>
/// Order status
/// </summary>
public enum PolyOrderStatus
{
    /// <summary>
    /// Live
    /// </summary>
    [JsonStringEnumMemberName("LIVE")]
    Live,
    /// <summary>
    /// Matched
    /// </summary>
    [JsonStringEnumMemberName("MATCHED")]
    Matched,
    /// <summary>
    /// Delayed
    /// </summary>
    [JsonStringEnumMemberName("DELAYED")]
    Delayed,
    /// <summary>
    /// Unmatched
    /// </summary>
    [JsonStringEnumMemberName("UNMATCHED")]
    Unmatched,
    /// <summary>
    /// Canceled
    /// </summary>
    [JsonStringEnumMemberName("CANCELED")]
    Canceled,
    /// <summary>
    /// Invalid
    /// </summary>
    [JsonStringEnumMemberName("INVALID")]
    Invalid,
    /// <summary>
    /// New
    /// </summary>
    [JsonStringEnumMemberName("NEW")]
    New,
    /// <summary>
    /// Cancelled (the other spelling of Canceled)
    /// </summary>
    [JsonStringEnumMemberName("CANCELLED")]
    Cancelled
}

/// <summary>
/// Order type
/// </summary>
public enum PolyOrderType
{
    /// <summary>
    /// Good till canceled
    /// </summary>
    [JsonStringEnumMemberName("GTC")]
    Gtc,
    /// <summary>
    /// Fill or kill
    /// </summary>
    [JsonStringEnumMemberName("FOK")]
    Fok,
    /// <summary>
    /// Good till date
    /// </summary>
    [JsonStringEnumMemberName("GTD")]
    Gtd,
    /// <summary>
    /// Fill and kill. An order type meaning any portion of the order that cannot be matched immediately is cancelled rather than resting on the book
    /// </summary>
    [JsonStringEnumMemberName("FAK")]
    Fak
}

/// <summary>
/// Place order status
/// </summary>
public enum PolyPlaceOrderStatus
{
    /// <summary>
    /// Live
    /// </summary>
    [JsonStringEnumMemberName("live")]
    Live,
    /// <summary>
    /// Matched
    /// </summary>
    [JsonStringEnumMemberName("matched")]
    Matched,
    /// <summary>
    /// Delayed
    /// </summary>
    [JsonStringEnumMemberName("delayed")]
    Delayed,
    /// <summary>
    /// Unmatched
    /// </summary>
    [JsonStringEnumMemberName("unmatched")]
    Unmatched,
    /// <summary>
    /// New
    /// </summary>
    [JsonStringEnumMemberName("new")]
    New
}

/// <summary>
/// Relayer state
/// </summary>
public enum PolyRelayerState
{
    /// <summary>
    /// New
    /// </summary>
    [JsonStringEnumMemberName("STATE_NEW")]
    New,
    /// <summary>
    /// Executed
    /// </summary>
    [JsonStringEnumMemberName("STATE_EXECUTED")]
    Executed,
    /// <summary>
    /// Mined
    /// </summary>
    [JsonStringEnumMemberName("STATE_MINED")]
    Mined,
    /// <summary>
    /// Confirmed
    /// </summary>
    [JsonStringEnumMemberName("STATE_CONFIRMED")]
    Confirmed,
    /// <summary>
    /// Invalid
    /// </summary>
    [JsonStringEnumMemberName("STATE_INVALID")]
    Invalid,
    /// <summary>
    /// Failed
    /// </summary>
    [JsonStringEnumMemberName("STATE_FAILED")]
    Failed
}

/// <summary>
/// Side
/// </summary>
public enum PolySide
{
    /// <summary>
    /// Buy
    /// </summary>
    [JsonStringEnumMemberName("BUY")]
    Buy,
    /// <summary>
    /// Sell
    /// </summary>
    [JsonStringEnumMemberName("SELL")]
    Sell
}

/// <summary>
/// Trade status
/// </summary>
public enum PolyTradeStatus
{
    /// <summary>
    /// Matched
    /// </summary>
    [JsonStringEnumMemberName("MATCHED")]
    Matched,
    /// <summary>
    /// Mined
    /// </summary>
    [JsonStringEnumMemberName("MINED")]
    Mined,
    /// <summary>
    /// Confirmed
    /// </summary>
    [JsonStringEnumMemberName("CONFIRMED")]
    Confirmed,
    /// <summary>
    /// Retrying
    /// </summary>
    [JsonStringEnumMemberName("RETRYING")]
    Retrying,
    /// <summary>
    /// Failed
    /// </summary>
    [JsonStringEnumMemberName("FAILED")]
    Failed
}

/// <summary>
/// Side of trader
/// </summary>
public enum PolyTraderSide
{
    /// <summary>
    /// Taker
    /// </summary>
    [JsonStringEnumMemberName("TAKER")]
    Taker,
    /// <summary>
    /// Maker
    /// </summary>
    [JsonStringEnumMemberName("MAKER")]
    Maker
}
