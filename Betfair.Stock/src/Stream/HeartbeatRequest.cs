namespace Betfair.Stock.Stream;

// keeps a quiet connection in use; the stream answers it with a status
public sealed class HeartbeatRequest
{
    public required int Id { get; init; }
    public string Op { get; init; } = "heartbeat";
}
