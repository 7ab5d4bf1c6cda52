using System.Threading;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// The public live-scores connection, subscribed to nothing.
/// It decodes no JSON: it answers the server's "ping" with "pong";
/// everything else is handed upward.
/// </summary>
public sealed class PolymarketSportsSocket
	: FastWebCoreSocket
{
	/// <summary>
	/// Built once and reused for every reply.
	/// </summary>
	private static readonly Byte[] Pong = "pong"u8.ToArray();

	public PolymarketSportsSocket(FastWebOptions option, FastWebStats stats)
		: base(option, stats) {}

	public override void AfterConnected(CancellationToken token) {
		if (Logger is { Raw: true })
			Logger.Info("RAW WS → sports feed connected (no subscription frame)");
	}

	protected override void ProcessRawBuffer(ReadOnlySpan<Byte> span) {
		// Only an exact four-byte lowercase "ping" is answered; every other frame, "PING"
		// included, is passed on as is.
		if (span.Length == 4 && span.SequenceEqual("ping"u8)) {
			SendMessage(Pong);
			return;
		}
		OnMessageEvent(span);
	}
}
