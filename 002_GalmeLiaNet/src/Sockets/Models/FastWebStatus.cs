namespace GalmeLia.Net.Sockets.Models;

/// <summary>
/// SocketLink.SetStatus treats only the exact text "Connected" as up, and that is what
/// Connected.ToString() produces.
/// </summary>
public enum FastWebStatus
{
    Disconnected,
    Connecting,
    Connected,
    // Named by 010's link mapping; FastWebCoreSocket itself raises only the three above.
    Live
}
