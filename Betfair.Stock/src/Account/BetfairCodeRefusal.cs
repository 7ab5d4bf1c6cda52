namespace Betfair.Stock.Account;

/// <summary>
/// Why a verification code couldn't be delivered or accepted — or
/// Other.
/// </summary>
public enum BetfairCodeRefusal
{
    /// <summary>
    /// The only value that isn't a refusal.
    /// </summary>
    None,
    InvalidAddress,
    Blocked,
    Throttled,
    AskFirst,
    Expired,
    TooManyAttempts,
    WrongCode,
    Unreachable,
    Other,

    // The names the licence card (GalmeLia.App) uses for the refusals above.
    TooSoon = Throttled,
    InvalidEmail = InvalidAddress,
    NoPendingRequest = AskFirst,
}
