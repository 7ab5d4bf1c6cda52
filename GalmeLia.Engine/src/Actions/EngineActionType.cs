namespace GalmeLia.Engine.Actions;

/// <summary>
/// What a stored action or journal row records. The hundreds are the section: 100s task and
/// worker, 200s score, 300s market, 500s executor, 600s order. A section name followed by a
/// status name (e.g. <c>ExecutorFailed</c>) is the action of that status; the values are stored,
/// so they never move.
/// </summary>
public enum EngineActionType
{
    Unknown = 0,

    // 100s: task and worker
    WorkerRunning = 100,
    WorkerHold = 102,
    WorkerCompleted = 103,
    WorkerCancelled = 104,
    WorkerFailed = 105,

    // 200s: score
    ScoreChanged = 200,
    SetCompleted = 201,
    GameWon = 202,
    ServiceWon = 203,
    PointWon = 204,
    ScoringPoint = 205,
    GameRollover = 206,
    PointLost = 207,
    ScoringDead = 208,

    // 300s: market
    MarketChanged = 300,
    MarketUnknown = 301,
    MarketOpen = 302,
    MarketSuspended = 303,
    MarketClosed = 304,
    MarketLive = 305,

    // 500s: executor
    ExecutorPending = 500,
    ExecutorActive = 501,
    ExecutorCompleted = 502,
    ExecutorCancelled = 503,
    ExecutorFailed = 504,
    ExecutorClosed = 505,

    // 600s: order
    OrderPending = 600,
    OrderPlacing = 601,
    OrderPlaceSkipped = 602,
    OrderSubmitted = 603,
    OrderAccepted = 604,
    OrderExecutable = 605,
    OrderTraded = 606,
    OrderPartiallyMatched = 607,
    OrderMatched = 608,
    OrderCancelling = 609,
    OrderCancelled = 610,
    OrderCancelRejected = 611,
    OrderRejected = 612,
    OrderFailed = 613,
    OrderVoided = 614,
    OrderExpired = 615,
    OrderReconciled = 616,
    OrderCreated = 620,
    OrderChanged = 621,
    OrderSent = 630,
    OrderAcknowledged = 631,
    WaitingToAck = 632,
    RegularUpdate = 633,
    Replacing = 634,
    SendReplace = 635,
    ReplicationSent = 636,
    ReplacePriceTickReset = 637,
    StopReplacing = 638,
    Filling = 640,
    FinalFilled = 641,
    Cancelling = 642,
    Void = 643,
    Clearing = 644,
}
