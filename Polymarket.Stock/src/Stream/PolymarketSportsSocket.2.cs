using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// Polymarket sports websocket. Connect and listen: no subscription frame,
/// and the server's keepalive is a lowercase "ping" taking a lowercase
/// "pong" back.
/// </summary>
public sealed class PolymarketSportsSocket(FastWebOptions option, FastWebStats stats) : FastWebCoreSocket(option, stats)
{
    // Server keepalive text; answered with the client's own lowercase pong.
    private static readonly byte[] Pong = "pong"u8.ToArray();

    public override void AfterConnected(CancellationToken token)
    {
        Logger?.Info("RAW WS → sports feed connected (no subscription frame)");
    }

    protected override void ProcessRawBuffer(ReadOnlySpan<byte> span)
    {
        // Exact lowercase keepalive only; real frames never take this shape.
        if (span.Length == 4 && span.SequenceEqual("ping"u8))
        {
            // The reply goes out on the socket's own thread; the keepalive is never passed on to
            // listeners.
            SendMessage(Pong);
            return;
        }

        OnMessageEvent(span);
    }
}
