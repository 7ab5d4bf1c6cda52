// Stands in for BetDEX's stream websocket (wss://prod.stream.btdx.io, wss://sandbox.stream.btdx.io): a client
// authenticates with {"action":"authenticate","accessToken":…}, is told AuthenticationUpdate, then subscribes with
// {"action":"subscribe","subscriptionType":…,"subscriptionIds":[…]} to MarketPriceUpdate and MarketStatusUpdate (market
// ids, answered with the current state at once), OrderUpdate ("appId:walletId") and WalletUpdate (wallet ids); what
// changes afterwards is pushed to the subscribers.
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;

namespace StandIn.BetDex;

public sealed class BetDexStream(BetDexState state, BetDexStandIn rest)
{
    private sealed class Client(WebSocket socket)
    {
        public WebSocket Socket { get; } = socket;
        public SemaphoreSlim SendGate { get; } = new(1, 1);
        public Session? Session { get; set; }
        public HashSet<string> Subscriptions { get; } = [];
    }

    private readonly List<Client> _clients = [];

    public void Map(WebApplication app) =>
        app.Map("/", Accept).RequireHost("prod.stream.btdx.io", "sandbox.stream.btdx.io");

    private async Task Accept(HttpContext context)
    {
        if (!context.WebSockets.IsWebSocketRequest)
        {
            context.Response.StatusCode = 400;
            return;
        }
        var client = new Client(await context.WebSockets.AcceptWebSocketAsync());
        lock (_clients) _clients.Add(client);
        try
        {
            var buffer = new byte[64 * 1024];
            while (client.Socket.State == WebSocketState.Open)
            {
                var message = new MemoryStream();
                WebSocketReceiveResult result;
                do
                {
                    result = await client.Socket.ReceiveAsync(buffer, context.RequestAborted);
                    message.Write(buffer, 0, result.Count);
                } while (!result.EndOfMessage);
                if (result.MessageType == WebSocketMessageType.Close)
                    break;
                await HandleAsync(client, message.ToArray());
            }
        }
        catch (Exception ex) when (ex is WebSocketException or OperationCanceledException) { }
        finally
        {
            lock (_clients) _clients.Remove(client);
        }
    }

    private async Task HandleAsync(Client client, byte[] frame)
    {
        JsonElement root;
        try { root = JsonDocument.Parse(frame).RootElement; }
        catch (JsonException) { await SendAsync(client, new { type = "Error", message = "Frame is not JSON" }); return; }
        var action = root.TryGetProperty("action", out var a) ? a.GetString() : null;
        if (action == "authenticate")
        {
            var token = root.TryGetProperty("accessToken", out var t) ? t.GetString() : null;
            client.Session = state.Authorize(token);
            await SendAsync(client, client.Session is null
                ? new { type = "Error", message = "Authentication failed: unknown or expired access token" }
                : new { type = "AuthenticationUpdate", message = "Authenticated" });
            return;
        }
        if (client.Session is null)
        {
            await SendAsync(client, new { type = "Error", message = "Not authenticated" });
            return;
        }
        var type = root.TryGetProperty("subscriptionType", out var st) ? st.GetString() ?? "" : "";
        var ids = root.TryGetProperty("subscriptionIds", out var si) && si.ValueKind == JsonValueKind.Array
            ? si.EnumerateArray().Select(x => x.GetString()).OfType<string>().ToList()
            : [];
        if (action == "unsubscribe")
        {
            lock (client.Subscriptions) foreach (var id in ids) client.Subscriptions.Remove(type + "|" + id);
            return;
        }
        if (action != "subscribe")
        {
            await SendAsync(client, new { type = "Error", message = $"Unknown action {action}" });
            return;
        }
        lock (client.Subscriptions) foreach (var id in ids) client.Subscriptions.Add(type + "|" + id);
        // Market subscriptions are answered with the market's current state.
        foreach (var id in ids.Where(id => state.Market(id) is not null))
        {
            if (type == "MarketPriceUpdate") await SendAsync(client, PriceFrame(id, "Snapshot"));
            if (type == "MarketStatusUpdate") await SendAsync(client, StatusFrame(id));
        }
    }

    private object PriceFrame(string marketId, string updateType)
    {
        lock (state.Gate)
            return new
            {
                type = "MarketPriceUpdate", updateType, marketId, eventId = state.Market(marketId)!.EventId,
                prices = rest.Book(marketId).Where(r => r.Amount > 0m).Select(r => new
                {
                    side = r.Side, outcomeId = r.Outcome, price = r.Price, liquidity = r.Amount,
                    validAt = DateTimeOffset.UtcNow,
                }),
            };
    }

    private object StatusFrame(string marketId)
    {
        var market = state.Market(marketId)!;
        var started = state.Event(market.EventId) is { } e && state.StartOf(e) <= DateTimeOffset.UtcNow;
        // Every market is reported as Open, published and not suspended, whatever its state, and
        // only inPlayStatus follows the event's start time. BetDEX itself reports each market's
        // actual status, so suspensions and closures never show up in this stub.
        return new
        {
            type = "MarketStatusUpdate", marketId, eventId = market.EventId, status = "Open", published = true,
            suspended = false, inPlayStatus = started ? "InPlay" : "PrePlay",
        };
    }

    /// <summary>Pushes what a change touched to the clients subscribed to it.</summary>
    public void Publish(Changes changes)
    {
        List<Client> clients;
        lock (_clients) clients = [.. _clients];
        var frames = new List<(string Key, object Frame)>();
        foreach (var market in changes.Markets)
            frames.Add(("MarketPriceUpdate|" + market, PriceFrame(market, "Snapshot")));
        lock (state.Gate)
        {
            foreach (var order in changes.Orders.Where(o => o.AppId is not null))
                frames.Add(($"OrderUpdate|{order.AppId}:{order.WalletId}", new
                {
                    type = "OrderUpdate", orderId = order.Id, reference = order.Reference, marketId = order.MarketId,
                    walletId = order.WalletId, status = order.Status, side = order.Side, outcomeId = order.OutcomeId,
                    price = order.Price, priceAvg = order.Trades.Count == 0 ? (decimal?)null
                        : order.Trades.Sum(t => t.Price * t.Stake) / order.Trades.Sum(t => t.Stake),
                    stake = order.Stake, stakeUnmatched = order.Unmatched,
                    trades = order.Trades.Select(t => new { tradeId = t.Id, side = t.Side, price = t.Price, stake = t.Stake, createdAt = t.CreatedAt }),
                }));
            foreach (var wallet in changes.Wallets)
            {
                var available = state.Available(wallet);
                frames.Add(("WalletUpdate|" + wallet, new
                {
                    type = "WalletUpdate", walletId = wallet,
                    currencyId = state.Seed.Wallets.First(w => w.Id == wallet).CurrencyId, balance = available,
                }));
            }
        }
        foreach (var (key, frame) in frames)
            foreach (var client in clients)
            {
                bool wanted;
                lock (client.Subscriptions) wanted = client.Subscriptions.Contains(key);
                if (wanted) _ = SendAsync(client, frame);
            }
    }

    private static async Task SendAsync(Client client, object frame)
    {
        var bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(frame, BetDexStandIn.Json));
        await client.SendGate.WaitAsync();
        try
        {
            if (client.Socket.State == WebSocketState.Open)
                await client.Socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
        }
        catch (WebSocketException) { }
        finally
        {
            client.SendGate.Release();
        }
    }
}
