// Stands in for SX Bet's realtime websocket (realtime.sx.bet/connection/websocket, a Centrifugo-style protocol):
// {"id":n,"connect":{"token":...}} with a token from /user/realtime-token-v3/api-key, {"id":n,"subscribe":{"channel":...}}
// acked per channel, and {"push":{"channel":...,"pub":{"data":...}}} for every change the exchange publishes.
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading.Channels;

namespace StandIn.BetSx;

public sealed class BetSxRealtime
{
    static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web) { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

    readonly BetSxExchange _sx;
    readonly List<Connection> _connections = [];

    sealed class Connection
    {
        public string? Owner;
        public readonly HashSet<string> Channels = new(StringComparer.OrdinalIgnoreCase);
        public readonly Channel<string> Outbox = Channel.CreateUnbounded<string>();
    }

    public BetSxRealtime(BetSxExchange sx)
    {
        _sx = sx;
        _sx.Published += Publish;
    }

    void Publish(string channel, object data)
    {
        lock (_connections)
            foreach (var c in _connections)
                if (c.Channels.TryGetValue(channel, out string? subscribed))
                    c.Outbox.Writer.TryWrite(JsonSerializer.Serialize(new { push = new { channel = subscribed, pub = new { data } } }, Json));
    }

    public void Map(WebApplication app)
    {
        app.Map("/connection/websocket", async (HttpContext ctx) =>
        {
            if (!ctx.WebSockets.IsWebSocketRequest)
            {
                ctx.Response.StatusCode = 400;
                return;
            }

            using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
            var connection = new Connection();
            lock (_connections) _connections.Add(connection);
            var sending = SendAsync(ws, connection);
            try
            {
                await ReceiveAsync(ws, connection);
            }
            catch (WebSocketException) { }
            finally
            {
                lock (_connections) _connections.Remove(connection);
                connection.Outbox.Writer.TryComplete();
                await sending;
            }
        }).RequireHost("realtime.sx.bet", "realtime.toronto.sx.bet");
    }

    static async Task SendAsync(WebSocket ws, Connection connection)
    {
        try
        {
            await foreach (string text in connection.Outbox.Reader.ReadAllAsync())
                await ws.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None);
        }
        catch (WebSocketException) { }
    }

    async Task ReceiveAsync(WebSocket ws, Connection connection)
    {
        var buffer = new byte[64 * 1024];
        while (ws.State == WebSocketState.Open)
        {
            using var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await ws.ReceiveAsync(buffer, CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
                    return;
                }
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);

            foreach (string line in Encoding.UTF8.GetString(message.ToArray()).Split('\n', StringSplitOptions.RemoveEmptyEntries))
                if (Answer(connection, JsonNode.Parse(line)) is { } reply)
                    connection.Outbox.Writer.TryWrite(reply);
        }
    }

    /// <summary>The reply to one client command; none for the {} pong.</summary>
    string? Answer(Connection connection, JsonNode? frame)
    {
        int id = (int?)frame?["id"] ?? 0;
        string Error(int code, string message) => JsonSerializer.Serialize(new { id, error = new { code, message } }, Json);

        if (frame?["connect"] is { } connect)
        {
            // Tokens issued by the REST stub carry no exp claim and are never removed, so an
            // issued token connects for the life of the process. Any token not in Tokens gets
            // error 109.
            lock (_sx.Gate)
                connection.Owner = _sx.Tokens.GetValueOrDefault((string?)connect["token"] ?? "");
            return connection.Owner == null
                ? Error(109, "token expired")
                : JsonSerializer.Serialize(new { id, connect = new { client = Guid.NewGuid().ToString(), version = "standin" } }, Json);
        }

        if (frame?["subscribe"] is { } subscribe)
        {
            string channel = (string?)subscribe["channel"] ?? "";
            // A user channel (after '#') is only for the connection's own account.
            int hash = channel.IndexOf('#');
            if (connection.Owner == null || (hash >= 0 && !string.Equals(channel[(hash + 1)..], connection.Owner, StringComparison.OrdinalIgnoreCase)))
                return Error(103, "permission denied");
            lock (_connections) connection.Channels.Add(channel);
            return JsonSerializer.Serialize(new { id, subscribe = new { } }, Json);
        }

        // Unlike a Centrifugo server, this stub sends no periodic {} pings of its own. A client's
        // {} gets no reply, and neither does any frame without connect or subscribe.
        return null;
    }
}
