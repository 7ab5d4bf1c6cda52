using System;

namespace Betfair.Stock.Account;

/// <summary>
/// Display masking for the account details the venue shows — preserving each detail's shape
/// while concealing the value itself.
/// </summary>
internal static class BetfairMasks
{
    /// <summary>The first character, then <c>***</c>, then the last character before the
    /// <c>@</c> and the domain — or <c>***</c> ahead of the rest from the <c>@</c> when the
    /// part before it is too short to show.</summary>
    public static string Address(string address)
    {
        int at = address.IndexOf('@');
        return at > 1 ? address[0] + "***" + address[(at - 1)..] : "***" + address[Math.Max(at, 0)..];
    }
}
