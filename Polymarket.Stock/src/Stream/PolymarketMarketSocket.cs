using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Polymarket.Net.Api.Models;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// The market-book connection.
/// A literal "PING" is sent every ten seconds while connected; the "PONG" answer
/// is dropped and not handed upward.
/// </summary>
public sealed class PolymarketMarketSocket
	: FastWebCoreSocket
{
	private static readonly Byte[] Ping = "PING"u8.ToArray();

	private readonly Object            _lock = new();
	private readonly List<String>      _assets = [];

	public PolymarketMarketSocket(FastWebOptions option, FastWebStats stats)
		: base(option, stats) {}

	/// <summary>
	/// Add to the subscribed asset set. A live socket is sent a subscribe frame for
	/// the fresh assets only; a connecting one sends them all in its init frame.
	/// </summary>
	public void AddAssets(IReadOnlyCollection<String> assetIds) {
		var fresh = new List<String>();
		lock (_lock) {
			foreach (var id in assetIds) {
				// Fresh ids go into _assets as the loop runs, so an id repeated within one call is
				// also added and sent only once.
				if (!_assets.Contains(id)) {
					_assets.Add(id);
					fresh.Add(id);
				}
			}
		}
		if (Logger is { Raw: true })
			Logger.Info($"RAW WS → subscribe assets fresh={fresh.Count} held={_assets.Count} "
						+ $"status={Status} [{String.Join(',', fresh)}]");
		// When not connected, nothing is sent here; the ids are already held, so the next init
		// frame carries them.
		if (fresh.Count > 0 && Status == FastWebStatus.Connected)
			SendMessage(JsonSerializer.SerializeToUtf8Bytes(
							new PolyMarketSubscribeFrame { AssetsIds = fresh },
							PolymarketStreamJsonContext.Default.PolyMarketSubscribeFrame));
	}

	public override void AfterConnected(CancellationToken token) {
		String[] assets;
		// Copied under the lock so the frame is built and sent outside it while AddAssets may
		// still run.
		lock (_lock)
			assets = _assets.ToArray();
		if (Logger is { Raw: true })
			Logger.Info($"RAW WS → init assets={assets.Length} [{String.Join(',', assets)}]");
		// With no assets no init frame is sent; later ones go out as subscribe frames.
		if (assets.Length != 0)
			SendMessage(JsonSerializer.SerializeToUtf8Bytes(
							new PolyMarketInitFrame { AssetsIds = assets },
							PolymarketStreamJsonContext.Default.PolyMarketInitFrame));
		// Not awaited. The loop ends only when the token is cancelled, and that cancellation is
		// swallowed.
		PingLoopAsync(token);
	}

	private async Task PingLoopAsync(CancellationToken token) {
		try {
			while (!token.IsCancellationRequested) {
				await Task.Delay(TimeSpan.FromSeconds(10), token).ConfigureAwait(false);
				// A tick while not connected sends nothing, but the loop keeps running.
				if (Status == FastWebStatus.Connected)
					SendMessage(Ping);
			}
		}
		catch (OperationCanceledException) {}
	}

	protected override void ProcessRawBuffer(ReadOnlySpan<Byte> span) {
		// Together these match exactly the four bytes "PONG"; longer frames always go upward.
		if (span.Length <= 4 && span.SequenceEqual("PONG"u8))
			return;
		OnMessageEvent(span);
	}
}
