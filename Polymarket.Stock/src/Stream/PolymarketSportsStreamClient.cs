/*
 * Turns sports socket frames into game events. The socket answers the server's ping itself and
 * forwards every other frame here. Each frame is parsed as one JSON object or an array of them,
 * and each object is deserialized into a PolySportsMessage. Its game id is taken from GameId, or
 * from MetadataGameId when GameId is empty. Games outside the Watch set are dropped; the rest are
 * metered and raised through GameReceived, and socket status changes are passed on through
 * StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using Polymarket.Net.Api;
using Polymarket.Net.Api.Models;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// Live scores from Polymarket's sports WebSocket. Watch narrows the feed
/// to the given game ids; while none are set every game is passed on.
/// </summary>
public sealed class PolymarketSportsStreamClient
	: FastWebCoreClient
{
	private readonly FastWebLogger? _log;

	public event Action<PolySportsMessage>?  GameReceived;
	public event Action<FastWebStatus>?      StatusChanged;

	public PolymarketSportsStreamClient(FastWebOptions option)
		: this(new PolymarketSportsSocket(option, new FastWebStats(option.Logger, MeterName)), option) {}

	/// <summary>
	/// Only Watch writes this set and nothing here removes from it, so once any id is added the
	/// feed stays narrowed; every read and write goes through _gate.
	/// </summary>
	private readonly HashSet<String> _wanted = new(StringComparer.Ordinal);
	private readonly Object _gate = new();

	private PolymarketSportsStreamClient(PolymarketSportsSocket socket, FastWebOptions option)
		: base(socket, option) {
		_log = option.Logger;
	}

	/// <summary>Narrow the feed to these Polymarket game ids; empty keeps everything.</summary>
	public void Watch(IEnumerable<String> gameIds) {
		lock (_gate) {
			// Null and empty ids are skipped and duplicates fall into the set, so Watch(["", "g1",
			// "g1"]) adds only "g1".
			foreach (var id in gameIds)
				if (id is { Length: > 0 })
					_wanted.Add(id);
		}
	}

	private Boolean Wanted(String gameId) {
		// An empty set lets every game through; after Watch(["g1"]), a message for "g2" returns
		// false.
		lock (_gate)
			return _wanted.Count == 0 || _wanted.Contains(gameId);
	}

	protected override void SocketStatusEvent(FastWebStatus status)
		=> StatusChanged?.Invoke(status);

	/// <summary>
	/// Decodes a frame, a single object or an array of them, and routes each game.
	/// </summary>
	protected override void SocketMessageEvent(ReadOnlySpan<Byte> payload) {
		if (_log is { Raw: true })
			_log.Info("RAW WS ← " + Encoding.UTF8.GetString(payload));
		try {
			// The span is copied to an array because the parsed document keeps its input, and a
			// span cannot be kept.
			using var document = JsonDocument.Parse(payload.ToArray());
			if (document.RootElement.ValueKind == JsonValueKind.Array)
				foreach (var each in document.RootElement.EnumerateArray())
					Route(each);
			else
				Route(document.RootElement);
		}
		catch (Exception e) {
			// A malformed frame or an exception thrown by a GameReceived handler is logged here
			// and does not leave this method; the rest of that frame's array is skipped.
			_log?.Error("[PM][SportsMessage] frame unparsed", e);
		}
	}

	private void Route(JsonElement element) {
		// Array items that are not objects, such as numbers or strings, are skipped without
		// logging.
		if (element.ValueKind != JsonValueKind.Object)
			return;
		var message = JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolySportsMessage);
		// With GameId "" and MetadataGameId "123", the game is routed as "123".
		var gameId  = message?.GameId is { Length: > 0 } id ? id : message?.MetadataGameId;
		if (message is null || gameId is not { Length: > 0 }) {
			if (_log is { Raw: true })
				_log.Info("RAW WS route sports frame with no id of either kind");
			return;
		}
		if (!Wanted(gameId))
			return;
		if (_log is { Raw: true })
			_log.Info($"RAW WS route sports {gameId} {message.HomeTeam} {message.Score} {message.AwayTeam} "
					  + $"{message.Period} {message.Elapsed} live={message.Live} ended={message.Ended} status={message.Status}");
		// This is metered only after the Watch filter, so it counts games passed upward, not
		// frames received.
		ApiMeter.RecordSocketEvent("Polymarket", "sports", "sport_result");
		GameReceived?.Invoke(message);
	}

	private const String MeterName = "Polymarket sports";
}
