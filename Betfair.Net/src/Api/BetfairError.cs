/*
 * Fault code, fault text and optional detail returned for a failed call.
 */
namespace Betfair.Net.Api;

public sealed class BetfairError
{
    public string? Faultcode { get; set; }
    public string? Faultstring { get; set; }
    public BetfairErrorDetail? Detail { get; set; }
    /// <summary>
    /// Uses the Betting exception when present, otherwise Account; null when both are null.
    /// </summary>
    public BetfairException? Exception => Detail?.Betting ?? Detail?.Account;
}
