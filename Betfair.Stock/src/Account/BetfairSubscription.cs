namespace Betfair.Stock.Account;

/// <summary>
/// The state of a Betfair Exchange subscription.
/// </summary>
public enum BetfairSubscriptionStatus
{
    /// <summary>
    /// The state isn't known; Error names the reason when there is one.
    /// </summary>
    Unknown,

    /// <summary>The account doesn't carry one.</summary>
    None,

    /// <summary>A current one.</summary>
    Active,

    /// <summary>One that has run out.</summary>
    Expired
}

/// <summary>
/// The state of a subscription: the status, and when it runs out.
/// </summary>
public sealed record BetfairSubscription(
    BetfairSubscriptionStatus Status,
    DateTimeOffset? ExpiresAt = null,
    string? Error = null)
{
    /// <summary>
    /// A subscription whose state wasn't known, saying why.
    /// </summary>
    public static BetfairSubscription Unknown(string? error = null) =>
        new(BetfairSubscriptionStatus.Unknown, default, error);
}
