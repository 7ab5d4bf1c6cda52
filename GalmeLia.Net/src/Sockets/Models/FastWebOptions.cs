using System.Threading;

namespace GalmeLia.Net.Sockets.Models;

/// <summary>
///     WebSocket connection options
/// </summary>
public record FastWebOptions
{
    /// <summary>
    ///     Create web socket connection options with default URI
    /// </summary>
    public FastWebOptions()
    {
    }
    
    /// <summary>
    ///     WebSocket URI address
    /// </summary>
    public string Uri { get; init; } = string.Empty;
    
    /// <summary>
    ///     Heartbeat options
    /// </summary>
    public FastWebHeartbeatOptions HeartbeatOptions { get; init; } = new();
    
    /// <summary>
    ///     Logger
    /// </summary>
    public FastWebLogger Logger { get; init; }
    
    /// <summary>
    /// Socket ping frame send interval
    /// </summary>
    public TimeSpan KeepAliveInterval { get; init; } = TimeSpan.FromSeconds(20);
    
    /// <summary>
    /// Time to wait for the ping response 
    /// </summary>
    public TimeSpan KeepAliveTimeout { get; init; } = Timeout.InfiniteTimeSpan;
    
    /// <summary>
    /// Enables measuring the delay between ping and a response
    /// </summary>
    public bool EnableStats { get; init; }
    
    /// <summary>
    /// Enables additional logging
    /// </summary>
    public bool Verbose { get; init; }
}
