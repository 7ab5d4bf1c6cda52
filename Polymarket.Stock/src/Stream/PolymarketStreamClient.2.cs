/*
 * Turns raw market websocket frames into typed events for order books, price changes and last
 * trades. The public constructor builds the socket with its own stats meter and hands it to the
 * private constructor, which keeps a reference so SubscribeAssets can add asset ids to that same
 * socket. Each frame is parsed as JSON, either a single object or an array of objects, and every
 * element is routed by its event_type field. Frames that fail to parse are logged and dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using Polymarket.Net.Api;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace Polymarket.Stock.Stream;

public sealed class PolymarketStreamClient : FastWebCoreClient
{
    private const string MeterName = "Polymarket market";

    private readonly PolymarketMarketSocket _socket;
    private readonly FastWebLogger? _log;

    public event Action<PolyBookMessage>? BookReceived;
    public event Action<PolyPriceChangeMessage>? PriceChangeReceived;
    public event Action<PolyLastTradeMessage>? LastTradeReceived;
    public event Action<FastWebStatus>? StatusChanged;

    public PolymarketStreamClient(FastWebOptions option)
        : this(new PolymarketMarketSocket(option, new FastWebStats(option.Logger, MeterName)), option)
    {
    }

    private PolymarketStreamClient(PolymarketMarketSocket socket, FastWebOptions option)
        : base(socket, option)
    {
        _socket = socket;
        _log = option.Logger;
    }

    public void SubscribeAssets(IReadOnlyCollection<string> assetIds) => _socket.AddAssets(assetIds);

    protected override void SocketStatusEvent(FastWebStatus status) => StatusChanged?.Invoke(status);

    protected override void SocketMessageEvent(ReadOnlySpan<byte> payload)
    {
        // The whole payload is logged before parsing, so frames that later fail to parse still
        // appear in the log.
        _log?.Info("RAW WS ← " + Encoding.UTF8.GetString(payload));
        try
        {
            using JsonDocument doc = JsonDocument.Parse(payload.ToArray());
            if (doc.RootElement.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement element in doc.RootElement.EnumerateArray())
                    RouteElement(element);
            }
            else
            {
                RouteElement(doc.RootElement);
            }
        }
        catch (Exception ex)
        {
            // This also catches exceptions thrown by event subscribers. A throwing handler stops
            // routing for the rest of an array frame.
            _log?.Error("RAW WS market frame unparsed: " + ex.Message);
        }
    }

    private void RouteElement(JsonElement element)
    {
        // Non-object elements and objects without a string event_type are skipped before they are
        // metered.
        if (element.ValueKind != JsonValueKind.Object)
            return;

        if (!element.TryGetProperty("event_type", out JsonElement typeEl) || typeEl.ValueKind != JsonValueKind.String)
            return;

        string eventType = typeEl.GetString() ?? "unknown";
        // Every typed event is metered here, including types that the switch below ignores.
        ApiMeter.RecordSocketEvent("Polymarket", "market", eventType);
        _log?.Info($"RAW WS route market event={eventType}");

        switch (eventType)
        {
            case "book":
                PolyBookMessage? book = JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolyBookMessage);
                // Book messages missing either an asset id or a market are dropped without raising
                // an event.
                if (book?.AssetId != null && book.Market != null)
                    BookReceived?.Invoke(book);
                break;
            case "price_change":
                PolyPriceChangeMessage? pc = JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolyPriceChangeMessage);
                // A price change is raised only if it has a market and at least one entry.
                if (pc?.Market != null && pc.PriceChanges is { Count: > 0 })
                    PriceChangeReceived?.Invoke(pc);
                break;
            case "last_trade_price":
                PolyLastTradeMessage? trade = JsonSerializer.Deserialize(element, PolymarketStreamJsonContext.Default.PolyLastTradeMessage);
                if (trade?.AssetId != null && trade.Market != null)
                    LastTradeReceived?.Invoke(trade);
                break;
        }
    }
}
