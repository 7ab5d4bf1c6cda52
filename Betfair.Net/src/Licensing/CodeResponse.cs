namespace Betfair.Net.Licensing;

public sealed class CodeResponse
{
    public bool IsSuccessful { get; set; }
    /// <summary>
    /// Seconds to wait before asking again; zero when the service names no wait.
    /// </summary>
    public int RetryAfterSeconds { get; set; }
    public string? Error { get; set; }
    /// <summary>
    /// The service's reason for a refusal, as text; null on success.
    /// </summary>
    public string? Refusal { get; set; }
}
