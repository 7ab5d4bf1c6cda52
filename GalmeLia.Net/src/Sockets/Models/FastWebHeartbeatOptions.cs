namespace GalmeLia.Net.Sockets.Models;

/// <summary>
/// Controls the application-level ping/pong keep-alive behaviour for fast-web sockets.
/// These options describe whether and how often a ping is sent, and when a silent
/// connection is considered dead.
/// </summary>
public record FastWebHeartbeatOptions
{
    /// <summary>
    /// Whether the heartbeat loop should run at all. Disabled by default.
    /// </summary>
    public bool Enabled { get; init; }

    /// <summary>
    /// How often a ping is sent when the connection has been silent.
    /// </summary>
    public TimeSpan Interval { get; init; } = TimeSpan.FromSeconds(10);

    /// <summary>
    /// How long the connection may be silent before it is considered dead.
    /// </summary>
    public TimeSpan SilenceTimeout { get; init; } = TimeSpan.FromSeconds(45);
}
