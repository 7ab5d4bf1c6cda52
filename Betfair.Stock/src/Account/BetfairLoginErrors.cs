using System;

namespace Betfair.Stock.Account;

/// <summary>
/// Extracts a login failure's reason from the exception the Betfair transport throws.
/// </summary>
internal static class BetfairLoginErrors
{
    /// <summary>A login failure's reason — the transport's <c>"Betfair: "</c> prefix removed,
    /// or the exception's type name when the message does not carry it.</summary>
    public static string Reason(Exception ex)
        => ex is InvalidOperationException && ex.Message.StartsWith("Betfair: ", StringComparison.Ordinal)
            ? ex.Message["Betfair: ".Length..]
            : ex.GetType().Name;
}
