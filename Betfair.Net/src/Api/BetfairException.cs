/*
 * Error code, detail text and request identifier for one reported failure.
 */
namespace Betfair.Net.Api;

public sealed class BetfairException
{
    public string? ErrorCode { get; set; }
    public string? ErrorDetails { get; set; }
    public string? RequestUUID { get; set; }
}
