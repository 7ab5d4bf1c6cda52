using Betfair.Stock.Identity;

namespace Betfair.Stock.Account;

/// <summary>
/// The outcome of a licence authentication — the token on success, the stock's named refusal
/// reason otherwise.
/// </summary>
/// <param name="Token">The token when the authentication succeeded — otherwise
/// <c>null</c>.</param>
/// <param name="Refusal">The refusal reason — or <see cref="BetfairLicenseRefusal.None"/>
/// on success.</param>
/// <param name="Error">Betfair's own error string, verbatim.</param>
public sealed record BetfairLicenseResult(string? Token, BetfairLicenseRefusal Refusal, string? Error)
{
    /// <summary>True when the authentication succeeded — no refusal and a non-empty
    /// token.</summary>
    public bool IsSuccessful => Refusal == BetfairLicenseRefusal.None && !string.IsNullOrEmpty(Token);
}
