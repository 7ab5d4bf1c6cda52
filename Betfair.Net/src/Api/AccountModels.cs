namespace Betfair.Net.Api;

/// <summary>Result of getAccountFunds.</summary>
public sealed class AccountFunds
{
    /// <summary>
    /// What is free to bet now, in the account's currency.
    /// </summary>
    public decimal AvailableToBetBalance { get; set; }

    /// <summary>
    /// What open bets hold; the service sends it as a negative amount.
    /// </summary>
    public decimal Exposure { get; set; }
}

/// <summary>Result of getAccountDetails.</summary>
public sealed class AccountDetails
{
    /// <summary>
    /// The account's own currency, e.g. "GBP".
    /// </summary>
    public string? CurrencyCode { get; set; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }
}
