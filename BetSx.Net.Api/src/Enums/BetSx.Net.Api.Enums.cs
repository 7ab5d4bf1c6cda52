namespace BetSx.Net.Api.Enums {
    /// <summary>Market/game lifecycle.</summary>
    public enum SxMarketStatus {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>The market is open for betting.</summary>
        Active = 1,
        /// <summary>The market is no longer open.</summary>
        Inactive = 2
    }

    /// <summary>Whether an order is still live for matching.</summary>
    public enum SxOrderStatus {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>Not yet live for matching.</summary>
        Pending = 1,
        /// <summary>On the book, live for matching.</summary>
        Active = 2,
        /// <summary>No longer live for matching.</summary>
        Inactive = 3,
        /// <summary>Settled.</summary>
        Settled = 4
    }

    /// <summary>The fill lifecycle state of a matched order.</summary>
    public enum SxFillStatus {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>Matched and awaiting settlement.</summary>
        Matched = 1,
        /// <summary>Reserved for in-flight processing.</summary>
        Locked = 2,
        /// <summary>Settled.</summary>
        Settled = 3,
        /// <summary>The fill failed.</summary>
        Failed = 4
    }

    /// <summary>Why an order is <see cref="SxOrderStatus.Inactive"/>.</summary>
    public enum SxInactiveReason {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>Fully matched.</summary>
        Filled = 1,
        /// <summary>The maker cancelled it.</summary>
        UserRequested = 2,
        /// <summary>Its expiry passed.</summary>
        Expired = 3,
        /// <summary>No opposite-side liquidity to match against.</summary>
        NoLiquidity = 4,
        /// <summary>The maker had insufficient balance/allowance.</summary>
        InsufficientBalance = 5,
        /// <summary>The underlying event lifecycle stepped past trading.</summary>
        EventLifecycle = 6,
        /// <summary>Market state stepped from active to inactive.</summary>
        MarketHalted = 7,
        /// <summary>The heartbeat deadline elapsed while the order was resting.</summary>
        HeartbeatTimeout = 8,
        /// <summary>A <c>postOnly</c> would cross.</summary>
        PostOnlyWouldCross = 9,
        /// <summary>A system-side removal.</summary>
        System = 10,
        /// <summary>Cancelled: the name BetSx.Stock reads for a maker's cancel.</summary>
        Cancelled = UserRequested
    }

    /// <summary>The envelope status of a response.</summary>
    public enum SxEnvelopeStatus {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>The request was accepted.</summary>
        Success = 1,
        /// <summary>The request was rejected.</summary>
        Failure = 2
    }

    /// <summary>The per-order submission status from <c>POST /orders</c>.</summary>
    public enum SxSubmitStatus {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>The order was submitted.</summary>
        Submitted = 1,
        /// <summary>The order was rejected; <c>failureReason</c> carries the reason.</summary>
        Failed = 2,
        /// <summary>The order was placed.</summary>
        Placed = 3
    }

    /// <summary>How an order concluded.</summary>
    public enum SxOutcomeState {
        /// <summary>Unset.</summary>
        Unknown = 0,
        /// <summary>Nothing matched; the order rested on the book.</summary>
        Rested = 1,
        /// <summary>Matched in full with no residual.</summary>
        FullyFilled = 2,
        /// <summary>Partly filled; no residual rested.</summary>
        PartialFillDone = 3,
        /// <summary>Partly filled; the residual rested on the book.</summary>
        PartialFillRested = 4,
        /// <summary>Nothing matched; the order was cancelled.</summary>
        Cancelled = 5,
        /// <summary>The order timed out before it concluded.</summary>
        Timeout = 6,
        /// <summary>Matched in full.</summary>
        Matched = 7,
        /// <summary>Resting on the book.</summary>
        Resting = 8,
        /// <summary>Partly matched.</summary>
        PartiallyMatched = 9,
        /// <summary>Closed without a match.</summary>
        Closed = 10
    }
}
