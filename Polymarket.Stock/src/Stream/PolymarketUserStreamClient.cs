using System.Text;
using System.Text.Json;
using Polymarket.Net.Api.Models;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// The account's own channel: order and trade events of the L2 credentials' owner.
/// Frames arrive as a JSON object or an array of them, routed by their event_type.
/// </summary>
public sealed class PolymarketUserStreamClient
	: FastWebCoreClient
{
	private readonly FastWebLogger? _log;

	public event Action<PolyUserOrderMessage>? OrderReceived;
	public event Action<PolyUserTradeMessage>? TradeReceived;
	/// <summary>raised each time the subscribe frame went out on a fresh connection</summary>
	public event Action? Subscribed;

	public PolymarketUserStreamClient(FastWebOptions option, PolyApiCreds creds)
		: this(new PolymarketUserSocket(option, new FastWebStats(option.Logger, MeterName), creds), option) {}

	private PolymarketUserStreamClient(PolymarketUserSocket socket, FastWebOptions option)
		: base(socket, option) {
		_log = option.Logger;
		socket.Subscribed += () => Subscribed?.Invoke();
	}

	protected override void SocketStatusEvent(FastWebStatus status) {}

	protected override void SocketMessageEvent(ReadOnlySpan<Byte> payload) {
		if (_log is { Raw: true })
			_log.Info("RAW WS ← " + Encoding.UTF8.GetString(payload));
		try {
			using var document = JsonDocument.Parse(payload.ToArray());
			if (document.RootElement.ValueKind == JsonValueKind.Array)
				foreach (var each in document.RootElement.EnumerateArray())
					Route(each);
			else
				Route(document.RootElement);
		}
		catch (Exception e) {
			_log?.Error("[PM][UserMessage] frame unparsed", e);
		}
	}

	private void Route(JsonElement element) {
		if (element.ValueKind != JsonValueKind.Object
			|| !element.TryGetProperty("event_type", out var eventType)
			|| eventType.ValueKind != JsonValueKind.String)
			return;
		var type = eventType.GetString() ?? "unknown";
		ApiMeter.RecordSocketEvent("Polymarket", "user", type);
		switch (type) {
			case "order":
				if (JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolyUserOrderMessage) is { } order)
					OrderReceived?.Invoke(order);
				break;
			case "trade":
				if (JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolyUserTradeMessage) is { } trade)
					TradeReceived?.Invoke(trade);
				break;
		}
	}

	private const String MeterName = "Polymarket user";

	/// <summary>
	/// The user connection: on every connect it sends the subscribe frame with the L2 credentials,
	/// then a literal "PING" every ten seconds; the "PONG" answer is dropped.
	/// </summary>
	private sealed class PolymarketUserSocket(FastWebOptions option, FastWebStats stats, PolyApiCreds creds)
		: FastWebCoreSocket(option, stats)
	{
		private static readonly Byte[] Ping = "PING"u8.ToArray();

		public event Action? Subscribed;

		public override void AfterConnected(CancellationToken token) {
			SendMessage(JsonSerializer.SerializeToUtf8Bytes(
							new PolyUserSubscribeFrame {
								Auth = new PolyUserAuthBody { ApiKey = creds.ApiKey, Secret = creds.Secret, Passphrase = creds.Passphrase }
							},
							PolymarketStreamJsonContext.Default.PolyUserSubscribeFrame));
			Subscribed?.Invoke();
			_ = PingLoopAsync(token);
		}

		private async Task PingLoopAsync(CancellationToken token) {
			try {
				while (!token.IsCancellationRequested) {
					await Task.Delay(TimeSpan.FromSeconds(10), token).ConfigureAwait(false);
					if (Status == FastWebStatus.Connected)
						SendMessage(Ping);
				}
			}
			catch (OperationCanceledException) {}
		}

		protected override void ProcessRawBuffer(ReadOnlySpan<Byte> span) {
			if (span.Length <= 4 && span.SequenceEqual("PONG"u8))
				return;
			OnMessageEvent(span);
		}
	}
}
