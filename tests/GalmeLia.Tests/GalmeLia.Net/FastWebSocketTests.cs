/*
 * Runs the reconnecting WebSocket client built on FastWebCoreSocket and FastWebCoreClient against
 * a Loopback server that behaves differently on each connection. TextSocket hands every raw buffer
 * to the message event unchanged. TextClient turns each payload into a UTF-8 string on an
 * unbounded channel and records every status change. The test reads messages in order with Next,
 * so each greeting proves a fresh connection, and then it checks the counters in FastWebStats and
 * in the process-wide ApiMeter link for this client.
 */
using System.Net.WebSockets;
using System.Text;
using System.Threading.Channels;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Sockets;
using GalmeLia.Net.Sockets.Models;
using Xunit;

namespace GalmeLia.Tests.Net;

public class FastWebSocketTests
{
    private sealed class TextSocket(FastWebOptions option, FastWebStats stats) : FastWebCoreSocket(option, stats)
    {
        protected override void ProcessRawBuffer(ReadOnlySpan<byte> span) => OnMessageEvent(span);
    }

    private sealed class TextClient(FastWebCoreSocket socket, FastWebOptions options) : FastWebCoreClient(socket, options)
    {
        public Channel<string> Messages { get; } = Channel.CreateUnbounded<string>();
        public List<FastWebStatus> Statuses { get; } = [];

        protected override void SocketStatusEvent(FastWebStatus status)
        {
            // Status events can arrive from the socket's own threads while the test reads the
            // list, so both sides lock it.
            lock (Statuses) Statuses.Add(status);
        }

        protected override void SocketMessageEvent(ReadOnlySpan<byte> payload) =>
            Messages.Writer.TryWrite(Encoding.UTF8.GetString(payload));
    }

    private static Task Send(WebSocket ws, string text) =>
        ws.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None);

    private static async Task<string> Next(TextClient client)
    {
        // Linked to the test's token and capped at 10 seconds, so a message that never arrives
        // fails the read instead of hanging the test.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(TestContext.Current.CancellationToken);
        cts.CancelAfter(TimeSpan.FromSeconds(10));
        return await client.Messages.Reader.ReadAsync(cts.Token);
    }

    [Fact]
    public async Task Socket_connects_delivers_both_ways_and_reconnects_after_close_and_silence()
    {
        var connection = 0;
        // 1st connection: greets, echoes one message, then closes. 2nd: greets and goes silent.
        // 3rd: greets.
        using var server = new Loopback(async c =>
        {
            // Counts accepted connections so the handler knows which of the three it is serving.
            var n = Interlocked.Increment(ref connection);
            var ws = (await c.AcceptWebSocketAsync(null)).WebSocket;
            await Send(ws, $"hello {n}");
            var buffer = new byte[1024];
            if (n == 1)
            {
                var got = await ws.ReceiveAsync(buffer, CancellationToken.None);
                await Send(ws, "echo " + Encoding.UTF8.GetString(buffer, 0, got.Count));
                await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
                return;
            }
            // Later connections send nothing more and just read until the client goes away; the
            // exception from a dropped connection is swallowed so the handler ends quietly.
            try { while (ws.State == WebSocketState.Open) await ws.ReceiveAsync(buffer, CancellationToken.None); }
            catch (WebSocketException) { }
        });
        // A unique name, because ApiMeter keeps its links for the whole process and the test finds
        // its own link by this name.
        var name = "test-" + Guid.NewGuid().ToString("N");
        // The heartbeat checks every 100 ms and treats 1.5 s without traffic as a dead link, which
        // is what ends the silent second connection.
        var options = new FastWebOptions
        {
            Uri = server.Url.Replace("http://", "ws://"),
            Logger = new FastWebLogger("[T] ", _ => { }, (_, _) => { }),
            HeartbeatOptions = new FastWebHeartbeatOptions
            {
                Enabled = true, Interval = TimeSpan.FromMilliseconds(100), SilenceTimeout = TimeSpan.FromMilliseconds(1500),
            },
        };
        var stats = new FastWebStats(options.Logger, name);
        using var client = new TextClient(new TextSocket(options, stats), options);

        Assert.True(await client.ConnectAsync());
        Assert.True(client.GetStatus());
        Assert.Equal("hello 1", await Next(client));
        client.SendMessage(Encoding.UTF8.GetBytes("ping"));
        Assert.Equal("echo ping", await Next(client));

        // The server's close brings a reconnect; the silence on the second connection trips the heartbeat.
        Assert.Equal("hello 2", await Next(client));
        Assert.Equal("hello 3", await Next(client));

        // One heartbeat timeout (from the second connection), three successful connects and four
        // messages: hello 1, echo ping, hello 2 and hello 3. The third connection is silent too,
        // so these counts are read before its own 1.5 s timeout can add to them.
        Assert.Equal(1, stats.GetHeartbeatTimeouts);
        Assert.Equal(3, stats.GetConnectSuccess);
        Assert.Equal(4, stats.GetTotalMessages);
        // Only the first three statuses are checked: one connect cycle that ends at the server's
        // close.
        lock (client.Statuses)
            Assert.Equal(
                [FastWebStatus.Connecting, FastWebStatus.Connected, FastWebStatus.Disconnected],
                client.Statuses.Take(3));
        // The meter link shows the same four frames and one heartbeat timeout as stats, under the
        // client's current status.
        var link = ApiMeter.Snapshot().Links.Single(l => l.Name == name);
        Assert.Equal(("Connected", 4L, 1L), (link.Status, link.Frames, link.HeartbeatTimeouts));
    }
}
