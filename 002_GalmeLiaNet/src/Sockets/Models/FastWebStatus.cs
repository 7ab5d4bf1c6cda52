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
    // Named by the venue stocks' link mapping (009, 010, 014); FastWebCoreSocket itself raises only the three above.
    Reconnecting,
    Dropped,
    Opened,
    Live
}
