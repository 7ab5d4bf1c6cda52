/*
 * Three connection states passed to StatusEventHandler callbacks.
 */
namespace GalmeLia.Net.Sockets.Models;

public enum FastWebStatus
{
    Disconnected,
    Connecting,
    Connected
}
