namespace Betfair.Stock.Account;

/// <summary>
/// Why a licence couldn't be acquired — or Other, carrying Error.
/// </summary>
public enum BetfairLicenseRefusal
{
    /// <summary>
    /// The success value; IsSuccessful also needs a non-empty Token, so None with no token still
    /// fails.
    /// </summary>
    None,
    EmailNotConfirmed,
    Blocked,
    VendorDown,
    BetfairRefused,
    Unreachable,
    /// <summary>
    /// A refusal with no named reason; Error carries the detail.
    /// </summary>
    Other,

    // The names the licence card (GalmeLia.App) uses for the refusals above.
    EmailUnverified = EmailNotConfirmed,
    VendorUnavailable = VendorDown,
    BetfairError = BetfairRefused,
}

/// <summary>
/// The outcome of a licence request: the access token when the
/// Refusal is None, or the reason there isn't one.
/// </summary>
public sealed record BetfairLicenseResult(string? Token, BetfairLicenseRefusal Refusal, string? Error)
{
    /// <summary>
    /// Whether a usable token came back.
    /// </summary>
    public bool IsSuccessful => Refusal == BetfairLicenseRefusal.None && !string.IsNullOrEmpty(Token);
}
