/*
 * Wraps the authenticating socket in a client with typed subscribe methods and typed update
 * events. Subscribe calls become stored frames on the socket, so they can be made before
 * connecting and are sent once authentication succeeds. Incoming payloads are classified by
 * searching the raw bytes for key names, then deserialized with the source-generated JSON context
 * and raised on the matching event. Status changes pass through unchanged.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;

namespace SyvoBex.Stock.Stream;

public sealed class BetDexStreamClient : FastWebCoreClient
{
    public const string SandboxUri = "wss://sandbox.stream.btdx.io";
    public const string ProdUri    = "wss://prod.stream.btdx.io";

    private readonly BetDexSocket _socket;

    public event Action<MarketPriceUpdateMessage>? MarketPriceUpdated;
    public event Action<OrderUpdateMessage>?       OrderUpdated;
    public event Action<WalletUpdateMessage>?      WalletUpdated;
    public event Action<MarketStatusUpdateMessage>? MarketStatusUpdated;
    public event Action<FastWebStatus>?            StatusChanged;

    /// <summary>
    /// Builds the socket first, so the private constructor can hand it to the base client and also
    /// keep a typed reference for token and subscription calls.
    /// </summary>
    public BetDexStreamClient(FastWebOptions option) : this(
        new BetDexSocket(option, new FastWebStats(option.Logger, null)), option)
    { }

    private BetDexStreamClient(BetDexSocket socket, FastWebOptions option) : base(socket, option)
    {
        _socket = socket;
    }

    public void SetAccessToken(string token) => _socket.SetAccessToken(token);

    public void SubscribeMarketPrices(params string[] marketIds) =>
        Subscribe("MarketPriceUpdate", marketIds);

    /// <summary>
    /// Sends a single id that joins the two values, so app1 and w9 become app1:w9.
    /// </summary>
    public void SubscribeOrders(string appId, string walletId) =>
        Subscribe("OrderUpdate", $"{appId}:{walletId}");

    public void SubscribeWallets(params string[] walletIds) =>
        Subscribe("WalletUpdate", walletIds);

    public void SubscribeEvents(params string[] eventIds) =>
        Subscribe("EventUpdate", eventIds);

    public void SubscribeMarketUpdates(params string[] marketIds) =>
        Subscribe("MarketUpdate", marketIds);

    public void SubscribeMarketStatus(params string[] marketIds) =>
        Subscribe("MarketStatusUpdate", marketIds);

    private void Subscribe(string type, params string[] ids)
    {
        // An empty id list creates no frame at all.
        if (ids.Length != 0)
            _socket.AddSubscription(type, ids);
    }

    protected override void SocketStatusEvent(FastWebStatus status) =>
        StatusChanged?.Invoke(status);

    protected override void SocketMessageEvent(ReadOnlySpan<byte> payload)
    {
        // Any exception from deserialization or from an event handler is discarded, so one bad
        // payload does not escape this callback.
        try { Route(payload); } catch { }
    }

    private void Route(ReadOnlySpan<byte> payload)
    {
        // The checks run in order and the first match wins. A status message needs both the quoted
        // type name and a marketId key. A payload that holds both prices and orderId is raised
        // only as a price update.
        if (payload.IndexOf("\"MarketStatusUpdate\""u8) >= 0 && payload.IndexOf("\"marketId\""u8) >= 0)
        {
            var t = JsonSerializer.Deserialize(payload, BetDexStreamJsonContext.Default.MarketStatusUpdateMessage);
            if (t is not null) MarketStatusUpdated?.Invoke(t);
            return;
        }

        if (payload.IndexOf("\"prices\""u8) >= 0)
        {
            var t = JsonSerializer.Deserialize(payload, BetDexStreamJsonContext.Default.MarketPriceUpdateMessage);
            if (t is not null) MarketPriceUpdated?.Invoke(t);
            return;
        }
        if (payload.IndexOf("\"orderId\""u8) >= 0)
        {
            var t = JsonSerializer.Deserialize(payload, BetDexStreamJsonContext.Default.OrderUpdateMessage);
            if (t is not null) OrderUpdated?.Invoke(t);
            return;
        }
        if (payload.IndexOf("\"balance\""u8) >= 0)
        {
            var t = JsonSerializer.Deserialize(payload, BetDexStreamJsonContext.Default.WalletUpdateMessage);
            if (t is not null) WalletUpdated?.Invoke(t);
        }
    }
}
