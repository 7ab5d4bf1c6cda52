// Stands in for the Betfair Exchange Streaming API (stream-api.betfair.com:443): a raw TLS socket on an address
// of its own, one JSON message per CRLF-ended line. The server says "connection" first, then answers
// authentication, marketSubscription, orderSubscription and heartbeat with "status", sends a SUB_IMAGE of what
// was subscribed, and pushes every book and order change as "mcm" and "ocm".
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Channels;

namespace StandIn.Betfair;

public sealed class BetfairStream(BetfairExchange x)
{
    public static readonly IPAddress Address = IPAddress.Parse("127.0.0.2");
    long _clock;
    int _connections;

    sealed class Connection
    {
        public string? User;
        public HashSet<string> Markets = [];
        public int? MarketSubscription, OrderSubscription;
        public readonly Channel<string> Outbox = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = true });
    }

    public void Start(X509Certificate2 certificate, CancellationToken stop)
    {
        TcpListener listener = new(Address, 443);
        listener.Start();
        stop.Register(listener.Stop);
        _ = Task.Run(async () =>
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(stop); }
                catch (Exception) when (stop.IsCancellationRequested) { return; }
                catch (SocketException) { continue; }
                _ = Task.Run(() => ServeAsync(client, certificate, stop));
            }
        });
    }

    string Envelope(string op, int? id, string? ct, string key, IEnumerable<string> changes)
        => new JsonObject
        {
            ["op"] = op, ["id"] = id, ["clk"] = Interlocked.Increment(ref _clock).ToString(),
            ["pt"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["ct"] = ct,
            [key] = new JsonArray(changes.Select(c => JsonNode.Parse(c)).ToArray()),
        }.ToJsonString();

    /// <summary>
    /// connectionsAvailable is fixed at 9 in this stub, whereas Betfair reports how many more
    /// stream connections may still be opened.
    /// </summary>
    static string Status(int? id, string? error = null, string? message = null, bool closed = false) => new JsonObject
    {
        ["op"] = "status", ["id"] = id, ["statusCode"] = error is null ? "SUCCESS" : "FAILURE",
        ["errorCode"] = error, ["errorMessage"] = message, ["connectionClosed"] = closed, ["connectionsAvailable"] = 9,
    }.ToJsonString();

    async Task ServeAsync(TcpClient tcp, X509Certificate2 certificate, CancellationToken stop)
    {
        Connection c = new();
        void OnMarket(string marketId, string change)
        {
            lock (c) if (c.MarketSubscription is { } id && c.Markets.Contains(marketId))
                c.Outbox.Writer.TryWrite(Envelope("mcm", id, null, "mc", [change]));
        }
        void OnOrder(string user, string change)
        {
            lock (c) if (c.OrderSubscription is { } id && c.User == user)
                c.Outbox.Writer.TryWrite(Envelope("ocm", id, null, "oc", [change]));
        }
        x.MarketChanged += OnMarket;
        x.OrderChanged += OnOrder;
        using CancellationTokenSource life = CancellationTokenSource.CreateLinkedTokenSource(stop);
        try
        {
            using (tcp)
            await using (SslStream ssl = new(tcp.GetStream()))
            {
                await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions { ServerCertificate = certificate }, life.Token);
                Task writer = Task.Run(async () =>
                {
                    await foreach (string line in c.Outbox.Reader.ReadAllAsync(life.Token))
                    {
                        await ssl.WriteAsync(Encoding.UTF8.GetBytes(line + "\r\n"), life.Token);
                        await ssl.FlushAsync(life.Token);
                    }
                });
                c.Outbox.Writer.TryWrite(new JsonObject
                {
                    ["op"] = "connection", ["connectionId"] = $"standin-{Interlocked.Increment(ref _connections)}",
                }.ToJsonString());
                using StreamReader reader = new(ssl, Encoding.UTF8);
                while (await reader.ReadLineAsync(life.Token) is { } line)
                {
                    if (line.Length == 0) continue;
                    if (!Answer(c, line)) break;
                }
                c.Outbox.Writer.TryComplete();
                await writer.WaitAsync(TimeSpan.FromSeconds(2));
            }
        }
        catch (Exception) { /* the client went away */ }
        finally
        {
            x.MarketChanged -= OnMarket;
            x.OrderChanged -= OnOrder;
            life.Cancel();
        }
    }

    /// <summary>Answers one request line; false closes the connection.</summary>
    bool Answer(Connection c, string line)
    {
        JsonObject? request;
        try { request = JsonNode.Parse(line) as JsonObject; }
        catch (JsonException) { request = null; }
        int? id = request?["id"] is JsonValue v && v.TryGetValue(out int n) ? n : null;
        string? op = BetfairExchange.Str(request?["op"]);
        ChannelWriter<string> send = c.Outbox.Writer;
        if (op == "authentication")
        {
            string? appKey = BetfairExchange.Str(request!["appKey"]);
            string? user = x.UserOf(BetfairExchange.Str(request["session"]));
            // Any non-empty appKey passes here and only the session is checked against the
            // exchange, whereas Betfair also refuses an app key it does not recognise.
            if (string.IsNullOrEmpty(appKey) || user is null)
            {
                send.TryWrite(Status(id, string.IsNullOrEmpty(appKey) ? "INVALID_APP_KEY" : "NO_SESSION",
                    "A valid session and application key are required", closed: true));
                return false;
            }
            lock (c) c.User = user;
            send.TryWrite(Status(id));
            return true;
        }
        if (op == "heartbeat")
        {
            send.TryWrite(Status(id));
            return true;
        }
        if (op is not ("marketSubscription" or "orderSubscription"))
        {
            send.TryWrite(Status(id, "INVALID_INPUT", "Unknown op", closed: true));
            return false;
        }
        if (c.User is null)
        {
            send.TryWrite(Status(id, "NOT_AUTHORIZED", "Authenticate first", closed: true));
            return false;
        }
        lock (c)
        {
            send.TryWrite(Status(id));
            // No clk or initialClk is read from the request, so a resubscription always gets a
            // full SUB_IMAGE, whereas Betfair lets a client resume from the clk it last received.
            if (op == "marketSubscription")
            {
                // A new market subscription replaces the one before it.
                c.Markets = (request!["marketFilter"]?["marketIds"] as JsonArray ?? [])
                    .Select(m => BetfairExchange.Str(m) ?? "").ToHashSet();
                c.MarketSubscription = id;
                List<string> images = c.Markets.Where(x.Markets.ContainsKey).Select(m => x.MarketImage(x.Markets[m])).ToList();
                send.TryWrite(Envelope("mcm", id, "SUB_IMAGE", "mc", images));
            }
            else
            {
                c.OrderSubscription = id;
                send.TryWrite(Envelope("ocm", id, "SUB_IMAGE", "oc", x.OrderImage(c.User)));
            }
        }
        return true;
    }
}
