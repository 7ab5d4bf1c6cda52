namespace Betfair.Net;

/// <summary>
/// Default Betfair exchange hosts and ports.
/// </summary>
public static class BetfairHosts
{
    /// <summary>
    /// Default base URL for the Betfair Exchange REST API.
    /// </summary>
    public const string Api = "https://api.betfair.com/exchange/";

    /// <summary>
    /// Hostname for the Betfair Exchange Streaming API.
    /// </summary>
    public const string Stream = "stream-api.betfair.com";

    /// <summary>
    /// TLS port for the Betfair Exchange Streaming API.
    /// </summary>
    public const int StreamPort = 443;
}
