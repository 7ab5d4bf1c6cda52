using Betfair.Stock.Identity;

namespace Betfair.Stock.Account;

/// <summary>
/// The outcome of a remote-connect code check — the refusal when Betfair will not trust the
/// code, and, when it waits, how long to wait before the next check.
/// </summary>
/// <param name="Refusal">Why the check refused -- or <see cref="BetfairCodeRefusal.None"/> when
/// Betfair has the link activated and ready to be tied.</param>
/// <param name="RetryAfterSeconds">How many seconds to wait before the next check -- Betfair's
/// own number.</param>
public sealed record BetfairCodeResult(BetfairCodeRefusal Refusal, int RetryAfterSeconds)
{
    /// <summary>True when Betfair has the link activated and ready to be tied.</summary>
    public bool IsSuccessful => Refusal == BetfairCodeRefusal.None;
}
