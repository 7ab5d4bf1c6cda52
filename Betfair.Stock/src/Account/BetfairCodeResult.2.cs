namespace Betfair.Stock.Account;

/// <summary>
/// The outcome of requesting a code. On success it carries
/// <see cref="BetfairCodeRefusal.None"/>; on a refusal it carries the matching
/// <see cref="BetfairCodeRefusal"/> together with <see cref="RetryAfterSeconds"/>.
/// </summary>
/// <param name="Refusal">Why the code was refused, when it was refused.</param>
/// <param name="RetryAfterSeconds">How long to wait before trying again.</param>
public sealed record BetfairCodeResult(BetfairCodeRefusal Refusal, int RetryAfterSeconds)
{
    /// <summary>
    /// True when the request succeeded, that is the <see cref="Refusal"/>
    /// carries <see cref="BetfairCodeRefusal.None"/>.
    /// </summary>
    public bool IsSuccessful => Refusal == BetfairCodeRefusal.None;
}
