/*
 * Turns market socket frames into typed order-book events. SubscribeAssets hands ids to the market
 * socket, which sends a subscribe frame for new ids while connected and sends all held ids in its
 * init frame on connect. Each incoming frame is parsed as one JSON object or an array of them.
 * Each object is routed by its string event_type, and the type is metered before dispatch. It is
 * then deserialized into the matching message type and raised only when its required fields are
 * present. Socket status changes are forwarded through StatusChanged.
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
/// The public market feed.
/// Frames arrive as a JSON object or an array of them; each is routed by its event_type,
/// and types without a handler are metered and ignored.
/// </summary>
public sealed class PolymarketStreamClient
	: FastWebCoreClient
{
	/// <summary>
	/// This typed reference to the socket is kept so that SubscribeAssets can reach AddAssets.
	/// </summary>
	private readonly PolymarketMarketSocket _socket;
	private readonly FastWebLogger?         _log;

	public event Action<PolyBookMessage>?           BookReceived;
	/// <summary>the full change list per frame</summary>
	public event Action<PolyPriceChangeMessage>?    PriceChangeReceived;
	public event Action<PolyLastTradeMessage>?      LastTradeReceived;
	/// <summary>the market's resolution</summary>
	public event Action<PolyMarketResolvedMessage>? MarketResolved;
	/// <summary>raised only for a new tick size between 0 and 1</summary>
	public event Action<PolyTickSizeChangeMessage>? TickSizeChanged;
	public event Action<FastWebStatus>?             StatusChanged;

	public PolymarketStreamClient(FastWebOptions option)
		: this(new PolymarketMarketSocket(option, new FastWebStats(option.Logger, MeterName)), option) {}

	private PolymarketStreamClient(PolymarketMarketSocket socket, FastWebOptions option)
		: base(socket, option) {
		_socket = socket;
		_log    = option.Logger;
	}
	/// <summary>
	/// This can be called before connecting: the held assets go out in the init frame once the
	/// socket connects, and repeated ids are filtered by the socket.
	/// </summary>
	public void SubscribeAssets(IReadOnlyCollection<String> assetIds)
		=> _socket.AddAssets(assetIds);
	protected override void SocketStatusEvent(FastWebStatus status)
		=> StatusChanged?.Invoke(status);
	
	protected override void SocketMessageEvent(ReadOnlySpan<Byte> payload) {
		if (_log is { Raw: true })
			_log.Info("RAW WS ← " + Encoding.UTF8.GetString(payload));
		try {
			// The span is copied because the parsed document keeps its input, and a span cannot be
			// kept.
			using var document = JsonDocument.Parse(payload.ToArray());
			if (document.RootElement.ValueKind == JsonValueKind.Array)
				foreach (var each in document.RootElement.EnumerateArray())
					RouteElement(each);
			else
				RouteElement(document.RootElement);
		}
		catch (Exception e) {
			// Parse errors and exceptions thrown by event handlers both end up here; the rest of
			// that frame's array is skipped.
			_log?.Error("[PM][MarketMessage] frame unparsed", e);
		}
	}
	
	private void RouteElement(JsonElement element) {
		// Dispatch on the event_type discriminator.
		if (element.ValueKind != JsonValueKind.Object
			|| !element.TryGetProperty("event_type", out var eventType)
			|| eventType.ValueKind != JsonValueKind.String)
			return;
		var type = eventType.GetString() ?? "unknown";
		// Every string event_type is metered, including ones with no case below. Objects without
		// one are neither metered nor routed.
		ApiMeter.RecordSocketEvent("Polymarket", "market", type);
		if (_log is { Raw: true })
			_log.Info($"RAW WS route market event={type}");
		switch (type) {
			case "book": {
				var message = JsonSerializer.Deserialize(
					element, PolymarketStreamJsonContext.Default.PolyBookMessage);
				// A book message is raised only when it names both its asset and its market.
				if (message?.AssetId != null && message.Market != null)
					BookReceived?.Invoke(message);
				break;
			}
			case "price_change": {
				var message = JsonSerializer.Deserialize(
					element, PolymarketStreamJsonContext.Default.PolyPriceChangeMessage);
				// A price_change with a null or empty change list is dropped, so handlers always
				// get at least one change.
				if (message?.Market != null && message.PriceChanges is { Count: > 0 })
					PriceChangeReceived?.Invoke(message);
				break;
			}
			case "last_trade_price": {
				var message = JsonSerializer.Deserialize(
					element, PolymarketStreamJsonContext.Default.PolyLastTradeMessage);
				if (message?.AssetId != null && message.Market != null)
					LastTradeReceived?.Invoke(message);
				break;
			}
			case "market_resolved": {
				var message = JsonSerializer.Deserialize(
					element, PolymarketStreamJsonContext.Default.PolyMarketResolvedMessage);
				// Only the market id is required here; the resolution fields are passed through
				// unchecked.
				if (message?.Market != null)
					MarketResolved?.Invoke(message);
				break;
			}
			case "tick_size_change": {
				var message = JsonSerializer.Deserialize(
					element, PolymarketStreamJsonContext.Default.PolyTickSizeChangeMessage);
				// The bounds are strict: 0.01 passes, while 0, 1 or a missing tick size drops the
				// message.
				if (message?.Market != null && message.NewTickSize is > 0 and < 1)
					TickSizeChanged?.Invoke(message);
				break;
			}
			// any other event_type is ignored
		}
	}
	
	private const String MeterName = "Polymarket market";
}
