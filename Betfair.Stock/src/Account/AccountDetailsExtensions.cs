using Betfair.Net.Api;

namespace Betfair.Stock.Account;

/// <summary>
/// Presentation shaping for the venue's account responses.
/// </summary>
internal static class AccountDetailsExtensions
{
    /// <summary>The <c>"First Last"</c> rolled from the account's parts — empty when the account
    /// carries neither.</summary>
    public static string FullName(this AccountDetails? details)
        => ((details?.FirstName + " " + details?.LastName).Trim());
}
