namespace Betfair.Stock.Stream;

// the first thing said after connecting
public sealed class AuthenticationRequest
{
    public required int Id { get; init; }
    /// <summary>
    /// Defaults to the operation name the stream expects, so callers only fill the id and
    /// credentials.
    /// </summary>
    public string Op { get; init; } = "authentication";
    public required string AppKey { get; init; }
    public required string Session { get; init; }
}
