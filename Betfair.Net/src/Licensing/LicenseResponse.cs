/*
 * Outcome of a license call; every field except the success flag may be null.
 */
namespace Betfair.Net.Licensing;

public sealed class LicenseResponse
{
    public bool IsSuccessful { get; set; }
    public string? Token { get; set; }
    public string? Error { get; set; }
    public string? Refusal { get; set; }
    public string? Status { get; set; }
    public DateTimeOffset? ExpiresAt { get; set; }
}
